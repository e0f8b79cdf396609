/*
 * Runs the computer map menu page. Init loads a character-specific sprite sheet, builds the scene,
 * the screen and the helper objects, and then picks a starting `status` from the saved map status.
 * Update runs once per frame: it advances `time`, animates the car HUD, and dispatches on `status`
 * to a per-state method. Transition states count frames and then hand over to the area, brief or
 * level helper by calling its Start. Input callbacks pass through InputDenied and then go to
 * computerKeys and the active helper. FadeVolume sets a per-frame music ramp that Update applies,
 * and StartPrint/DoPrint type text into a texture one character at a time.
 */
using UnityEngine;
using Rewired;

public class ComputerMap : MenuPage {
	
	public GameObject scene;
	public GameObject screen;
	
	private SpriteObject logo;
	
	
	private SpriteObject carStateHud;
	private SpriteObject carStateButton;
	private SpriteObject carStateLights1;
	private SpriteObject carStateLights2;
	private SpriteObject carSpeedometer;
	
	/// <summary>
	/// Indexed by the backButton, engageButton and intelButton constants below. The sprites start
	/// empty and get text labels from UpdateInteractionButtons.
	/// </summary>
	public SpriteObject[] interactButtons;
	public const int backButton = 0;
	public const int engageButton = 1;
	public const int intelButton = 2;
	
	/// <summary>
	/// Rebuilt by UpdateHud: five entries with one player, seven with two (slots 5 and 6 are the
	/// second player's icon and name).
	/// </summary>
	private SpriteObject[] hud;
	/// <summary>
	/// Frame counter for the 27-frame car HUD cycle in DoHudAnimation.
	/// </summary>
	private int hudTime;
	
	/// <summary>
	/// Loop source borrowed from snd while text is typing. It is null when idle, which stops
	/// StartTypeSound from starting a second loop.
	/// </summary>
	private AudioSource typeSource;
	/// <summary>
	/// Sub-state used while `status` is "intro". It moves through waitIntro, goToComputer, noise1,
	/// password, noise2 and logo in that order.
	/// </summary>
	private string introStatus;
	
	public Sprite[] sprites;
	
	private Easing easeX;
	
	public ComputerKeys computerKeys;
	private ComputerText computerText;
	private ComputerNoise computerNoise;
	public ComputerFlash computerFlash;
	private ComputerArea computerArea;
	private ComputerBrief computerBrief;
	private ComputerLevel computerLevel;
	
	public bool restartMusic;
	
	public bool swapMusic;
	/// <summary>
	/// Frame counter for the 120-frame music swap that Update runs while swapMusic is set.
	/// </summary>
	public int swapMusicTime;
	
	/// <summary>
	/// Init restarts the theme only when this is still "map" after its status switch. The other
	/// values it sets leave the current music playing.
	/// </summary>
	public string musicPlaying;
	
	/// <summary>
	/// musicVolume is the current level and musicVolumeTarget the goal. musicChangeSpeed is the
	/// per-frame step that FadeVolume sets and Update adds.
	/// </summary>
	private float musicVolume;
	private float musicVolumeTarget;
	private float musicChangeSpeed;
	
	/// <summary>
	/// Countdown set to 5 by touch and swipe input. When it reaches 0, Update releases both the
	/// left and right keys, which turns a tap into a short key press.
	/// </summary>
	public int releaseKeys;
	
	public bool leftKeyDown;
	public bool rightKeyDown;

	/// <summary>
	/// With inRestartMusic false, Init keeps the current music at full volume instead of restarting
	/// the theme with a fade-in.
	/// </summary>
	public ComputerMap(bool inRestartMusic = true) {
		restartMusic = inRestartMusic;
	}
	public override void Init(Main inMain) {
		menuId = "ComputerMap";
		base.Init(inMain);
		
		// The sprite sheet path ends with player1Character, so each character gets its own sheet.
		// Every sprites[n] index below refers to this sheet.
		sprites = Resources.LoadAll<Sprite>("Menu/ComputerMap/Base" + main.gameData.player1Character);
		
		scene = gfx.MakeMenuObject("ComputerMap",  null, 0, 0, main.go.transform, "Menu", 50);
		gfx.SetSprite(scene,sprites[0]);
		
		
		
		screen = gfx.MakeMenuObject("ComputerScreen",  null, 430 * maxRes, 38 * maxRes, scene.transform, "Menu", -100);
		gfx.SetSprite(screen, sprites[24]);
		
		
		// moveX is how far the scene must slide so that the view lines up with the computer.
		// Example with maxRes 1 and screenWidth 480: 548 - 240 = 308, and 308 + 480 = 788 lies
		// inside the 762–800 window, so the value stays 308.
		float moveX = (548 * maxRes) - gfx.screenWidth/2;
		float moveY = -((270 * maxRes) - gfx.screenHeight) / 2;
		
		//clamp moveX to keep computers in the same places regardless of resolution
		if (moveX + gfx.screenWidth < 762 * maxRes) {
			moveX = 762 * maxRes - gfx.screenWidth;
		}
		
		if (moveX + gfx.screenWidth > 800 * maxRes) {
			moveX = 800 * maxRes - gfx.screenWidth;
		}

		//clamp bottom
		if (moveY + (245*maxRes) > gfx.screenHeight) {
			moveY = gfx.screenHeight - (245 * maxRes);
		}
		
		//round off for pixel perfectness
		moveX = (int)(moveX / maxRes);
		moveY = (int)(moveY / maxRes);
		moveX *= maxRes;
		moveY *= maxRes;
		
		// Only Y is placed now. X starts at 0 and is driven by easeX during DoGoToComputer, or set
		// straight to -moveX by the restore cases below.
		gfx.SetPos(scene, 0, moveY);
		easeX = new Easing(0);
		// The slide runs from 0 to -moveX. The same end value is used by ClickAnykey to skip the
		// slide.
		easeX.Start(0, -(int)moveX, 180, false, false, false);
		
		
		main.GetFade().FadeOut();
		
		computerText = new ComputerText(main, this, screen.transform);
		computerText.StartText("initializing", 116, 81, true);
		
		computerKeys = new ComputerKeys(main, this);
		computerNoise = new ComputerNoise(main, this);
		computerFlash = new ComputerFlash(main, this);
		computerArea = new ComputerArea(main, this);
		computerBrief = new ComputerBrief(main, this);
		computerLevel = new ComputerLevel(main, this);
		


		carStateHud = new SpriteObject(main, "carStateHud", sprites[2], -293, 12, screen.transform, "Menu", 51);
		carStateButton = new SpriteObject(main, "carStateButton", sprites[14], -364, 45, screen.transform, "Menu", 51);
		carStateLights1 = new SpriteObject(main, "carStateLights1", sprites[6], -312, 64, screen.transform, "Menu", 51);
		carStateLights2 = new SpriteObject(main, "carStateLights2", sprites[15], -319, 64, screen.transform, "Menu", 51);
		carSpeedometer = new SpriteObject(main, "carSpeedometer", sprites[17], -230, 93, screen.transform, "Menu", 51);

		// The buttons are created with no sprite. UpdateInteractionButtons draws their text and
		// lays them out.
		interactButtons = new SpriteObject[3];
		interactButtons[0] = new SpriteObject(main, "BackButton", (Sprite)null, 0, 0, screen.transform, "Menu", 80, 1f, 1f, false);
		interactButtons[1] = new SpriteObject(main, "engageButton", (Sprite)null,  0, 0, screen.transform, "Menu", 80, 1f, 1f, false);
		interactButtons[2] = new SpriteObject(main, "intelButton", (Sprite)null,  0, 0, screen.transform, "Menu", 80, 1f, 1f, false);
		UpdateInteractionButtons();


		logo = new SpriteObject(main, "logo", sprites[23], 78, 33, screen.transform, "Menu", 1, 1f, 1f, false);
		
		// These defaults play the full intro. The switch below overrides them for every saved
		// status except "intro".
		time = 0;
		status = "intro";
		introStatus = "waitIntro";

		swapMusic = false;
		swapMusicTime = 0;

		musicVolume = 1;
		musicVolumeTarget = 1;
		
		musicPlaying = "map";

		string mapStatus = main.gameData.GetMapStatus();
		
		switch (mapStatus) {

		case "intro":
			// The first visit plays the intro and stores "area", so later visits take the default
			// branch instead.
			main.gameData.SetMapStatus("area");
			break;

		// After the game is complete, the map art and screen are hidden and the page goes straight
		// to the brief with no map music.
		case "gamecomplete":

			screen.SetActive(false);
			gfx.SetSprite(scene, null);

			computerBrief.Start (true);
			status = "brief";
			time = 0;
			
			computerKeys.InActivateKeys();

			musicPlaying = "";
			break;

		// skipIntro still plays the scene slide through DoGoToComputer, but not the password and
		// logo sequence.
		case "skipIntro":
			UpdateHud();
			status = "skipIntro";
			main.gameData.SetMapStatus("area");
			computerText.HideText();
			break;

		// These statuses open the level view at once, with the scene already at its final X.
		case "levelrestore":
		case "level":
		case "stagecomplete":
		case "stagealreadycomplete":
		
			// Only for "levelrestore" when the brief has not been played: it records the brief and
			// the area as shown.
			if (main.gameData.GetBriefPlayed() == false && mapStatus == "levelrestore")
			{
				main.gameData.SetBriefPlayed();
				main.gameData.SetAreaShown (true);
			}
			
			UpdateHud();
			status = "level";
			gfx.SetPosX(scene, -(int)moveX);
			gfx.SetSprite(screen, null);
			computerText.HideText();
			
			
			computerLevel.Start();

			// Setting musicPlaying to "level" stops the map theme from restarting further down, so
			// the music already playing carries on.
			if (mapStatus == "stagecomplete" || mapStatus == "stagealreadycomplete")
			{
				musicPlaying = "level";
			}
			
			musicVolumeTarget = 1.0f;
			musicVolume = 1.0f;
			
			mainMenu.PromptPlayerTwo(false);

			break;

		// Restores the area view directly, with noise stopped and the exit button enabled,
		// skipping the DoToArea noise transition.
		case "arearestore":
			UpdateHud();
			status = "area";
			gfx.SetPosX(scene, -(int)moveX);
			computerText.HideText();
			gfx.SetSprite(screen, null);
			computerNoise.Stop();
			computerArea.Start();
			computerKeys.SetExitButton(true);
			
			musicVolumeTarget = 1.0f;
			musicVolume = 1.0f;
			
			mainMenu.PromptPlayerTwo(false);

			break;

		// Covers "area", "areacomplete" and any other value. It selects the highest unlocked area,
		// then DoToArea plays 20 frames of noise before the area view.
		default:
			GoToUnlockedArea();
			UpdateHud();
			status = "toArea";
			gfx.SetPosX(scene, -(int)moveX);
			computerText.HideText();
			
			if (mapStatus == "areacomplete")
			{
				// For "areacomplete", the area number is set to one below the highest unlocked
				// area that GoToUnlockedArea just picked.
				main.gameData.SetAreaNr (main.gameData.areaNr - 1);
				musicPlaying = "area";
			}
			
			musicVolumeTarget = 1.0f;
			musicVolume = 1.0f;
			
			mainMenu.PromptPlayerTwo(false);

			break;
		}
		
		// The theme restarts from silence and ramps to full over 60 frames. Otherwise the volume
		// is set to full at once.
		if (musicPlaying == "map")
		{
			if (restartMusic) {
				snd.StartMusic("Audio/Music/ComputerTheme");
				FadeVolume(0.0f, 1.0f, 60);
			} else {
				musicVolumeTarget = 1.0f;
				musicVolume = 1.0f;
			}
		}
		
		
		if (mapStatus != "gamecomplete") {
			snd.PlaySoundFromAssetBundle("Audio/GUI/ComputerMap/ComputerMap", "carinside");
		}
		
	}

	/// <summary>
	/// Builds each label as the bound key name (keyboard) or an orange button glyph (controller)
	/// for player 1, followed by a localized word. Each label is then rendered into a text sprite.
	/// </summary>
	void UpdateInteractionButtons() {
		string[] buttonStrings = new string[interactButtons.Length];
		
		if (!main.gamepad.GetUsesIconography(1)) {
			//use keyboard text
			buttonStrings[0] = mainMenu.KeyCodeToString(main.gamepad.ActionKey_p0) + " ";
			buttonStrings[1] = mainMenu.KeyCodeToString(main.gamepad.JumpKey_p0) + " ";
			buttonStrings[2] = mainMenu.KeyCodeToString(main.gamepad.ThrowKey_p0) + " ";
		} else {
			//use controller button text
			buttonStrings[0] = mainMenu.StringToOrangeButtonCode(main.gamepad.GetAssignedActionButton(true)) + " ";
			buttonStrings[1] = mainMenu.StringToOrangeButtonCode(main.gamepad.GetAssignedJumpButton(true)) + " ";
			buttonStrings[2] = mainMenu.StringToOrangeButtonCode(main.gamepad.GetAssignedThrowButton(true)) + " ";
		}
		buttonStrings[0] += main.gameText.GetString("back");
		buttonStrings[1] += main.gameText.GetString("engage");
		buttonStrings[2] += main.gameText.GetString("intel");
		
		int[][] textSizes = new int[interactButtons.Length][];
		
		for (int i = 0; i < interactButtons.Length; i++) {
			textSizes[i] = gfx.GetSmallTextSize(buttonStrings[i], 3, true);
			interactButtons[i].SetSprite(gfx.GetSmallTextSprite(buttonStrings[i], 3, textSizes[i], true));
		}
		
		// Back sits at the left. Engage is right-aligned to end at x = 292. Intel sits to the left
		// of engage with an 11-unit gap: with widths 40 and 30, engage is at 252 and intel at 281
		// - 40 - 30 = 211, ending at 241.
		interactButtons[0].SetPos(17, 154);
		interactButtons[1].SetPos(292 - textSizes[1][0], 154);
		interactButtons[2].SetPos(281 - textSizes[1][0] - textSizes[2][0], 154);
	}
	
	/// <summary>
	/// Returns the map status to save so that Init can restore this view later. Level-side states
	/// map to "levelrestore" and everything else to "arearestore", both of which are handled by
	/// Init's switch.
	/// </summary>
	public string GetCallbackState() {
		switch(status) {
			case "brief":
			case "toLevel":
			case "level":
			case "toGame":
			case "toExit":
				return "levelrestore";
			case "intro":
			case "skipIntro":
			case "area":
			case "toBrief":
			default:
				return "arearestore";
		}
	}
	
	/// <summary>
	/// State for the typewriter printer that DoPrint advances each frame from Update.
	/// </summary>
	private bool printDone = true;
	private bool printLarge = true;
	private string printString;
	private int printTime = 0;
	private SpriteObject printTarget;
	private SpriteObject printSign;
	private Texture2D tex;
	/// <summary>
	/// Makes a transparent texture sized for the whole string and puts it on the target. DoPrint
	/// then redraws a growing prefix into it. The pivot Y uses textSize[3] so that the text's top
	/// line sits at the target's origin. A blinking cursor is added as a child of the target.
	/// </summary>
	public void StartPrint(SpriteObject inTarget, string inString, bool inLarge = true) {
		printTarget = inTarget;
		printString = inString;
		printLarge = inLarge;
		printTime = 0;
		printDone = false;
		
		int[] textSize = printLarge ? gfx.GetTextSize(printString, 0) : gfx.GetSmallTextSize(printString, 0);
		
		tex = new Texture2D(textSize[0], textSize[1], TextureFormat.RGBA32, false);
		tex.filterMode = FilterMode.Point;
		tex.wrapMode = TextureWrapMode.Clamp;
		clearPixels = gfx.GetClearPixels(textSize[0], textSize[1], Color.clear);
		tex.SetPixels(clearPixels);
		tex.Apply();
		
		// Kills the old cursor so that only one cursor object exists at a time.
		if (printSign != null) {
			printSign.Kill();
		}
		printSign = new SpriteObject(main, "printSign", printLarge ? gfx.GetTextSprite("■", 3) : gfx.GetSmallTextSprite("■", 3), 0, 0, printTarget.GetTransform(), "Menu", 29);
		
		printTarget.SetSprite(Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 1.0f - ((float)textSize[3]/(float)tex.height)), 1));
	}
	
	/// <summary>
	/// Cursor-only overload: printDone starts true, so DoPrint only blinks the cursor at (inX, inY)
	/// and draws no text.
	/// </summary>
	public void StartPrint(SpriteObject inTarget, int inX = 0, int inY = 0, bool inLarge = true) {
		printTarget = inTarget;
		printString = "";
		printLarge = inLarge;
		printTime = 0;
		printDone = true;

		if (printSign != null) {
			printSign.Kill();
		}
		printSign = new SpriteObject(main, "printSign", printLarge ? gfx.GetTextSprite("■", 3) : gfx.GetSmallTextSprite("■", 3), inX, inY, printTarget.GetTransform(), "Menu", 33);
	}
	
	private void DoPrint() {
		printTime++;
		
		
		// When done, the cursor toggles every 4 frames. At printTime 4, (4 % 8) / 4 = 1 shows it,
		// and at 8 it is hidden, giving an 8-frame blink.
		if (printDone) {
			if (printSign != null) {
				if (printTime % 4 == 0) {
					printSign.SetActive((printTime % 8) / 4 == 1);
				}
			}
			return;
		}
		
		// A target that has been set to null ends the print and removes the cursor.
		if (printTarget == null) {
			StopPrint();
			return;
		}
	
		if (printTime == 1) {
			StartTypeSound();
		}
		
		
		// Adds one character every two frames. printTime 1 and 2 give charsToPrint 1 and a
		// substring of 0 characters, while printTime 3 gives 2 and a substring of 1.
		int charsToPrint = (printTime + 1) / 2;

		// The texture is cleared and the whole prefix redrawn each frame, rather than only the new
		// character being appended.
		tex.SetPixels(clearPixels);
		
		int[] textSize;
		string printSubstring = printString.Substring(0, charsToPrint-1);
			
		
		if (printLarge) {
			textSize = gfx.GetTextSize(printSubstring, 0);
			gfx.AddText(tex, printSubstring, 0, 0, 3, "left");
		} else {
			textSize = gfx.GetSmallTextSize(printSubstring, 0);
			gfx.AddSmallText(tex, printSubstring, 0, 0, 3, "left");
		}
		
		// Moves the cursor to the right edge of the text drawn so far.
		printSign.SetPosX (textSize[0]);
		tex.Apply();
		
		// For "abc" (length 3), printTime 7 gives charsToPrint 4. The full string is drawn on that
		// frame, and then printing finishes and the sound stops.
		if (charsToPrint > printString.Length) {
			printDone = true;
			StopTypeSound();
			printTime = 0;
		}
	}
	
	/// <summary>
	/// Ends printing early. The text already drawn stays on the target, and only the cursor is
	/// removed.
	/// </summary>
	public void StopPrint() {
		printDone = true;
		StopTypeSound();
		printTime = 0;
		if (printSign != null) {
			printSign.Kill();
			printSign = null;
		}
	}
	
	public void StartTypeSound() {
		// Starts the loop only when none is playing and the "TypeSignal" clip is loaded. Without
		// the clip, printing is silent.
		if (typeSource == null && snd.audioClips.ContainsKey("TypeSignal")) {
			typeSource = snd.GetMenuAudioSource();
			typeSource.clip = snd.audioClips["TypeSignal"];
			typeSource.loop = true;
			typeSource.Play();
		}
	}
	
	public void StopTypeSound() {
		snd.ReturnMenuLoop(typeSource);
		typeSource = null;
	}
	
	/// <summary>
	/// Kills every child object and destroys screen before scene, its parent, then calls base. Only
	/// hud, interactButtons and printSign are null-checked; the rest are expected to exist from
	/// Init.
	/// </summary>
	public override void Kill() {

		StopTypeSound();

		if (hud != null) {
			for (int i = 0; i < hud.Length; i++) {
				hud[i].Kill();
			}
			hud = null;
		}

		if (interactButtons != null) {
			for (int i = 0; i < interactButtons.Length; i++) {
				interactButtons[i].Kill();
			}
			interactButtons = null;
		}
		
		if (printSign != null) {
			printSign.Kill();
			printSign = null;
		}
		
		computerKeys.Kill();
		computerKeys = null;
		
		computerNoise.Kill();
		computerNoise = null;
		
		computerFlash.Kill();
		computerFlash = null;

		computerArea.Kill();
		computerArea = null;

		computerText.Kill();
		computerText = null;

		computerBrief.Kill();
		computerBrief = null;

		computerLevel.Kill();
		computerLevel = null;



		carStateHud.Kill();
		carStateHud = null;
		carStateButton.Kill();
		carStateButton = null;
		carStateLights1.Kill();
		carStateLights1 = null;
		carStateLights2.Kill();
		carStateLights2 = null;
		carSpeedometer.Kill();
		carSpeedometer = null;

		logo.Kill();
		logo = null;
		
		GameObject.Destroy(screen);
		screen = null;
		GameObject.Destroy(scene);
		scene = null;
		
		sprites = null;
		

		base.Kill();
	}
	
	public override void Update(bool inUpdateControls) {
		
		// `time` is the shared frame counter that each state method reads. Transitions reset it to
		// 0 when they change `status`.
		time++;
		

		DoHudAnimation();

		switch (status) {
		
		case "intro":
			DoIntro();
			break;
			
		case "skipIntro":
			DoGoToComputer();
			break;
		
		case "toArea":
			DoToArea();
			break;
			
		case "area":
			DoArea();
			break;
			
		case "toBrief":
			DoToBrief();
			break;
		
		case "brief":
			DoBrief();
			break;
			
		case "toLevel":
			DoToLevel();
			break;
			
		case "level":
			DoLevel();
			break;
			
		case "toGame":
			DoToGame();
			break;

		case "toExit":
			DoToExit();
			break;
		}
		
		// Stops here if main became null during the state step, because the code below uses snd
		// and computerKeys.
		if (main == null) {
			return;
		}
		
		// Applies the ramp from FadeVolume. It snaps to the target once it is within one step, so
		// it doesn't overshoot. Example: FadeVolume(0, 1, 60) adds about 0.0167 per frame.
		if (musicVolume != musicVolumeTarget) {
			musicVolume += musicChangeSpeed;
			if (Mathf.Abs(musicVolume - musicVolumeTarget) <= Mathf.Abs(musicChangeSpeed)) {
				musicVolume = musicVolumeTarget;
			}

			snd.SetMusicVolume(musicVolume);
		}

		// Swaps the music over 120 frames: frames 1–59 fade out, frame 60 starts the theme, frames
		// 61–120 fade back in, and frame 121 records "map" and resets.
		if (swapMusic) {
			swapMusicTime++;

			if (swapMusicTime < 60) {
				snd.SetMusicVolume((1.0f - (swapMusicTime/60.0f)) * musicVolume);
			} else if (swapMusicTime == 60) {
				snd.StartMusic("Audio/Music/ComputerTheme");
			} else if (swapMusicTime <= 120) {
				snd.SetMusicVolume(((swapMusicTime - 60)/60.0f)*musicVolume);
			} else {
				musicPlaying = "map";
				swapMusic = false;
				swapMusicTime = 0;
			}
		}
		
		if (releaseKeys > 0) {
			releaseKeys--;
			
			if (releaseKeys == 0) {
				rightKeyDown = false;
				computerKeys.RightReleased();
				leftKeyDown = false;
				computerKeys.LeftReleased();
			}
		}
		
		DoPrint();
	}

	/// <summary>
	/// Runs a 27-frame cycle with changes at frames 0, 4, 9, 14, 18 and 22. hudTime is 1 on the
	/// first call, so the sprites set in Init show until frame 4.
	/// </summary>
	void DoHudAnimation() {
		hudTime++;
		switch (hudTime%27) {
			case 0:
				carStateHud.SetSprite(sprites[2]);
				carSpeedometer.SetSprite(null);
				carStateButton.SetSprite(null);
				carStateLights1.SetSprite(sprites[6]);
				carStateLights2.SetSprite(sprites[15]);
				break;
			case 4:
				carSpeedometer.SetSprite(sprites[13]);
				break;
			case 9:
				carStateHud.SetSprite(sprites[11]);
				carSpeedometer.SetSprite(null);
				carStateLights1.SetSprite(sprites[10]);
				carStateLights2.SetSprite(sprites[6]);
				break;
			case 14:
				carSpeedometer.SetSprite(sprites[13]);
				break;
			case 18:
				carStateHud.SetSprite(sprites[41]);
				carSpeedometer.SetSprite(sprites[17]);
				carStateLights1.SetSprite(sprites[15]);
				carStateLights2.SetSprite(sprites[10]);
				break;
			case 22:
				carSpeedometer.SetSprite(sprites[13]);
				break;
		}
	}

	public void StartGame() {
		snd.PlayMenuSound("Engage");
		mainMenu.StartLoadLevel();
	}
	
	/// <summary>
	/// Starts a 60-frame fade-out on the first frame and loads the level at frame 40. "killed"
	/// matches no case in Update, so no state step runs after that.
	/// </summary>
	private void DoToGame() {
		if (time == 1) {
			FadeVolume(0.0f, 60);
		}
		
		if (time >= 40) {
			status = "killed";
			mainMenu.StartLoadLevel();
		}
	}

	/// <summary>
	/// Cancels any typing, plays the shutdown voice and fades the screen. DoToExit then leaves for
	/// the main menu.
	/// </summary>
	public void StartExit() {
		StopPrint();
		snd.PlaySoundFromAssetBundle("audio/gui/computermap/voice", "ShuttingDown");
		status = "toExit";
		time = 0;
		main.GetFade().FadeIn();
	}

	private void DoToExit() {
		if (time == 1) {
			FadeVolume(0.0f, 60);
		}

		// 90 frames after StartExit, the page switches to the main menu.
		if (time >= 90) {
			status = "killed";
			main.StartMainMenu();
		}
	}

	/// <summary>
	/// Hides the player-two prompt and disables the keys before the brief transition starts.
	/// </summary>
	public void StartToBrief() {
		mainMenu.RemovePlayerTwoPrompt();
		computerKeys.InActivateKeys();
		StopPrint();
		
		status = "toBrief";
		time = 0;
	}

	/// <summary>
	/// Timeline: at frame 5 the screen sprite and "initializing" text return, at frame 30 noise
	/// starts, at frame 49 noise stops, and at frame 50 the brief starts.
	/// </summary>
	private void DoToBrief() {
		computerText.FrameEvent();
		computerNoise.FrameEvent();
		
		if (time == 5) {
			gfx.SetSprite(screen, sprites[24]);
			computerText.StartText("initializing", 116, 81, true);

		}
		if (time == 30) {
			computerText.HideText();
			
			computerNoise.Start();

		}
		
		if (time == 49) {
			computerNoise.Stop();
		}

		if (time == 50) {
			computerBrief.Start(false);
			status = "brief";
			time = 0;

		}
	}

	private void DoBrief() {
		computerBrief.FrameEvent();
	}

	/// <summary>
	/// Disables the keys, which stay off until computerArea.Start and SetExitButton run at the end
	/// of DoToArea.
	/// </summary>
	public void StartToArea() {
		StopPrint();
		
		status = "toArea";
		time = 0;
		computerKeys.InActivateKeys();
	}

	/// <summary>
	/// Noise runs from frame 1 to frame 19. At frame 20 the screen sprite is cleared and the area
	/// view takes over.
	/// </summary>
	private void DoToArea() {
		computerNoise.FrameEvent();

		if (time == 1) {
			computerNoise.Start();
			
		}

		if (time == 20) {
			gfx.SetSprite(screen, null);
			
			computerNoise.Stop();
			
			computerArea.Start();
			computerKeys.SetExitButton(true);

			status = "area";
			time = 0;
		}

	}

	public void StartToLevel() {
		StopPrint();
		
		status = "toLevel";
		time = 0;
	}

	/// <summary>
	/// Noise runs from frame 1 to 18 and stops at 19. At frame 20 the level number is chosen and
	/// the level view starts.
	/// </summary>
	private void DoToLevel() {
		computerNoise.FrameEvent();
		
		if (time == 1) {
			computerNoise.Start();
		}

		if (time == 19) {
			computerNoise.Stop();

		}

		if (time == 20) {
			// The level number defaults to 0. It becomes bountyNr only when BountyLast is true,
			// except that bounty 4 in the "killed" state falls back to 0.
			main.gameData.SetLevelNr (0);
			
			if (computerLevel.BountyLast()) {

				main.gameData.SetLevelNr (computerLevel.bountyNr);
				
				if (main.gameData.levelNr == 4 && main.gameData.GetCurrentLevelState() == "killed") {
					main.gameData.SetLevelNr (0);
				}
			}


			gfx.SetSprite(screen, null);

			
			computerLevel.Start();

			status = "level";
			time = 0;
		}
	}

	private void DoLevel() {
		computerFlash.FrameEvent();
		computerLevel.FrameEvent();
	}

	public Sprite GetSkullSprite() {
		return sprites[45];
	}
	
	public Sprite GetLockSprite() {
		return sprites[46];
	}
	
	/// <summary>
	/// Frame animation for a background sprite. `anim` holds pairs of sprite index and frame count,
	/// and -1 means no sprite. Example: (3, 10, -1, 5) shows sprite 3 for 10 frames, nothing for 5,
	/// and repeats. Because this is a struct, Update must be called on the stored value, since a
	/// copy keeps its own time and index. Copies still share the same obj.
	/// </summary>
	public struct BcAnim {
		public int time;
		public int index;
		public int[] anim;
		public SpriteObject obj;
		public Sprite[] sprites;

		public BcAnim(Main inMain, Sprite[] inSprites, Transform inTransform, int inX, int inY, params int[] inAnim) {
			time = 0;
			index = 0;
			anim = inAnim;
			sprites = inSprites;
			obj = new SpriteObject(inMain, "BackgroundAnimation", anim[0] == -1 ? null : sprites[anim[0]], inX, inY, inTransform, "Menu", 10);
		}

		public void Update() {
			time++;
			if (time >= anim[(index * 2) + 1]) {
				time = 0;
				// Integer division ignores a trailing odd element, so only whole pairs are used.
				index = (index + 1) % (anim.Length / 2);
				obj.SetSprite(anim[index * 2] == -1 ? null : sprites[anim[index * 2]]);
			}
		}

		public BcAnim SetOrder(int order) {
			obj.SetSortingOrder(order);
			// Returns a copy of the struct, which allows chaining when the result is stored.
			return this;
		}
	}

	private void DoIntro() {
		// Text animates on every intro frame, whatever the sub-state.
		computerText.FrameEvent();

		if (introStatus == "waitIntro") {
			DoWaitIntro();
			return;
		}
		if (introStatus == "goToComputer") {
			DoGoToComputer();
			return;
		}
		if (introStatus == "noise1") {
			DoNoise1();
			return;
		}
		if (introStatus == "password") {
			DoPassword();
			return;
		}
		if (introStatus == "noise2") {
			DoNoise2();
			return;
		}
		if (introStatus == "logo") {
			DoLogo();
		}
	}
	
	/// <summary>
	/// Holds on the opening view for 60 frames before the slide starts.
	/// </summary>
	private void DoWaitIntro() {
		if (time > 60) {
			introStatus = "goToComputer";
			time = 0;
		}
	}
	
	/// <summary>
	/// Shared by the intro and skipIntro. Each frame it moves the scene along easeX, and it
	/// branches once the ease is done.
	/// </summary>
	private void DoGoToComputer() {
		
		gfx.SetPosX(scene, easeX.FrameEvent());

		if (easeX.IsDone()) {
			// Init stores "area" before entering skipIntro, so the area branch is the usual result
			// unless the map status has changed since then.
			if (status == "skipIntro") {
				UpdateHud();
				introStatus = "logo";
				gfx.SetSprite(screen, null);
				if (main.gameData.GetMapStatus() == "area") {
					main.gameData.SetMapStatus("area");
					StartToArea();
				} else {
					status = "level";
					time = 0;
				}
			} else {
			
				computerNoise.Start();

				introStatus = "noise1";
				time = 0;
				computerText.HideText();
			}
	
		}
		

	}
	
	/// <summary>
	/// 30 frames of noise, then the password line appears.
	/// </summary>
	private void DoNoise1() {
		computerNoise.FrameEvent();

		if (time == 30) {
			computerNoise.Stop();
			introStatus = "password";
			time = 0;
			computerText.StartText("password: **********", 35, 27, false);
		}
	}
	
	/// <summary>
	/// Timeline: at frame 30 the connecting line appears, at frame 70 the welcome line, and at
	/// frame 120 the second noise starts. On frames 41–54, computerText.FrameEvent runs a second
	/// time per frame on top of DoIntro's call.
	/// </summary>
	private void DoPassword() {

		
		if (time == 30) {
			computerText.StartText("connecting............................", 35, 35, false);
		}
		
		if (time > 40 && time < 55) {
			computerText.FrameEvent();
		}

		if (time == 70) {
			computerText.StartText("welcome to shimamoto network", 35, 35, false);
		}

		if (time == 120) {
			computerNoise.Start();

			introStatus = "noise2";
			time = 0;
			computerText.HideText();
		}
	}
	
	/// <summary>
	/// After 20 frames of noise, the logo appears and the welcome voice plays.
	/// </summary>
	private void DoNoise2() {
		computerNoise.FrameEvent();

		if (time >= 20) {
			computerNoise.Stop();
			time = 0;
			introStatus = "logo";
			logo.SetActive(true);
			snd.PlaySoundFromAssetBundle("Audio/GUI/ComputerMap/Voice", "Welcome");
		}
	}
	
	/// <summary>
	/// The logo shows for 100 frames. At frame 110 the HUD is built and the area view starts.
	/// </summary>
	private void DoLogo() {
	
		if (time == 100) {
			logo.SetActive(false);
		}
		
		if (time == 110) {
			UpdateHud();
			
			SetMapStart();
		}
	}

	/// <summary>
	/// Picks the highest-index area that is not "locked". The loop stops before index 0, so area 0
	/// is the fallback. Example: states open, open, locked, locked give area 1.
	/// </summary>
	private void GoToUnlockedArea() {

		main.gameData.SetAreaNr(0);
		
		for(int i = main.gameData.areaData.Count - 1; i > 0 ; i--) {
			if (main.gameData.GetAreaState(i) != "locked") {
				main.gameData.SetAreaNr(i);
				break;
			}
		}
	
	}

	/// <summary>
	/// Ends the intro. It sets the unlocked area, clears the screen and starts the area view
	/// directly, without DoToArea's noise.
	/// </summary>
	private void SetMapStart() {
		
		GoToUnlockedArea();
		time = 0;
		gfx.SetSprite(screen, null);

		computerArea.Start();
		computerKeys.SetExitButton(true);
		
		
		//For case of dual player, re-prompt for player 2


		mainMenu.PromptPlayerTwo(false);
		
		status = "area";
	}

	private void DoArea() {
		computerFlash.FrameEvent();
		computerArea.FrameEvent();
	}
	
	/// <summary>
	/// A controller value of 0 accepts input from any player. Otherwise only the matching player's
	/// input is accepted.
	/// </summary>
	protected override bool InputDenied(int player) {
		return player != controller && controller != 0;
	}
	
	public override bool ClickLeft(int player) {
		if (InputDenied(player)) {
			return false;
		}
		leftKeyDown = true;
		computerKeys.LeftClicked();
		return true;
	}
	
	public override bool ClickRight(int player) {
		if (InputDenied(player)) {
			return false;
		}
		rightKeyDown = true;
		computerKeys.RightClicked();
		return true;
	}
	
	public override bool ClickUp(int player) {
		if (InputDenied(player)) {
			return false;
		}
		computerKeys.UpClicked();
		return true;
	}
	
	public override bool ClickDown(int player) {
		if (InputDenied(player)) {
			return false;
		}
		computerKeys.DownClicked();
		return true;
	}
	
	public override bool ClickLeftRelease(int player) {
		if (InputDenied(player)) {
			return false;
		}
		leftKeyDown = false;
		computerKeys.LeftReleased();
		return true;
	}
	
	public override bool ClickRightRelease(int player) {
		if (InputDenied(player)) {
			return false;
		}
		rightKeyDown = false;
		computerKeys.RightReleased();
		return true;
	}
	
	/// <summary>
	/// In the level view, releasing up or down changes the level selection. The key visual is
	/// always released.
	/// </summary>
	public override bool ClickUpRelease(int player) {
		if (InputDenied(player)) {
			return false;
		}
		if (status == "level") {
			computerLevel.ChangeUp();
		}
		computerKeys.UpReleased();
		return true;
	}
	
	public override bool ClickDownRelease(int player) {
		if (InputDenied(player)) {
			return false;
		}
		if (status == "level") {
			computerLevel.ChangeDown();
		}
		computerKeys.DownReleased();
		return true;
	}
	
	/// <summary>
	/// Button 2 in the level view opens intel. Any other non-zero button is ignored. Button 0
	/// presses Enter and sets skipClicked during the brief. Every path returns false.
	/// </summary>
	public override bool ClickStart(int player, int button) {
		if (InputDenied(player)) {
			return false;
		}
		if (button == 2 && status == "level") {
			computerLevel.ClickIntel();
			return false;
		}
		if (button != 0) {
			return false;
		}
		computerKeys.EnterClicked();
		if (status == "brief") {
			computerBrief.skipClicked = true;
		}
		return false;
	}
	
	/// <summary>
	/// Acts only if Enter is recorded as pressed, so a release without a press does nothing. The
	/// release goes to whichever view is active.
	/// </summary>
	public override bool ClickStartRelease(int player, int button) {
		if (InputDenied(player) || button != 0 || !computerKeys.enterPressed) {
			return false;
		}
		computerKeys.EnterReleased();
		if (status == "area") {
			computerArea.ClickStart();
		} else if (status == "brief") {
			computerBrief.skipClicked = false;
			computerKeys.InActivateKeys();
		} else if (status == "level") {
			computerLevel.ClickStart();
		}
		return true;
	}
	
	public override bool ClickBack(int player) {
		if (InputDenied(player)) {
			return false;
		}
		computerKeys.BackClicked();
		return false;
	}
	
	/// <summary>
	/// Acts only after a recorded back press. It stops if another menu became active. In the area
	/// view it pauses the music and asks the "ToMenu" question, which AnswerQuestion handles.
	/// </summary>
	public override bool ClickBackRelease(int player) {
		if (InputDenied(player) || !computerKeys.backPressed) {
			return false;
		}
		computerKeys.BackReleased();
		if (mainMenu.active != this) {
			return false;
		}
		if (status == "area") {
			snd.PauseMusic(true);
			mainMenu.DisplayQuestion("ToMenu", main.gameText.GetString("exitMapMessage"), null, 1);
		} else if (status == "level") {
			computerLevel.ClickBack();
		}
		return true;
	}
	
	public override bool ClickGamepadStart(int player) {
		if (InputDenied(player)) {
			return false;
		}
		if (status == "area" || status == "level" || status == "brief") {
			StartPause();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// With back held in the area or brief view, or in the level view before the area has been
	/// shown, it opens the pause menu. In every other case it behaves like ClickBackRelease.
	/// </summary>
	public override bool ClickExitRelease(int player) {
		if (InputDenied(player)) {
			return false;
		}
		if (computerKeys.backPressed) {
			if (status == "area" || status == "brief" || (status == "level" && !main.gameData.GetAreaShown())) {
				computerKeys.BackReleased();
				StartPause();
				return true;
			}
		}
		return ClickBackRelease(player);
	}
	
	/// <summary>
	/// The music is paused here, and is resumed by code outside this class.
	/// </summary>
	public void StartPause() {
		snd.PauseMusic(true);
		mainMenu.AddSubMenu(new MapPauseMenu(), true);
	}
	
	/// <summary>
	/// Hit-tests the touch against each key's renderer bounds using the centre and half-size, with
	/// edges excluded. Left and right are held for 5 frames through releaseKeys. Back is pressed
	/// and released at once. A touch anywhere else counts as an Enter press and release for player
	/// 1.
	/// </summary>
	public override void ClickPosition(float inX, float inY) {
		Bounds leftBounds = computerKeys.leftKey.renderer.bounds;
		if (Mathf.Abs(leftBounds.center.x - inX) < leftBounds.extents.x && Mathf.Abs(leftBounds.center.y - inY) < leftBounds.extents.y) {
			releaseKeys = 5;
			ClickLeft(1);
			return;
		}
		
		Bounds rightBounds = computerKeys.rightKey.renderer.bounds;
		if (Mathf.Abs(rightBounds.center.x - inX) < rightBounds.extents.x && Mathf.Abs(rightBounds.center.y - inY) < rightBounds.extents.y) {
			releaseKeys = 5;
			ClickRight(1);
			return;
		}
		
		Bounds backBounds = computerKeys.backKey.renderer.bounds;
		if (Mathf.Abs(backBounds.center.x - inX) < backBounds.extents.x && Mathf.Abs(backBounds.center.y - inY) < backBounds.extents.y) {
			ClickBack(1);
			ClickBackRelease(1);
			return;
		}
		
		ClickStart(1, 0);
		ClickStartRelease(1, 0);
	}
	
	public override void Swipe(float inWidth, float inHeight) {
		// A tie counts as horizontal. A negative width (a leftward swipe) presses right, and a
		// positive width presses left. A height of 0 or more counts as up.
		if (Mathf.Abs(inWidth) >= Mathf.Abs(inHeight)) {
			releaseKeys = 5;
			if (inWidth < 0) {
				ClickRight(1);
			} else {
				ClickLeft(1);
			}
		} else if (inHeight >= 0) {
			ClickUp(1);
		} else {
			ClickDown(1);
		}
	}
	
	/// <summary>
	/// During the first two intro sub-states, any key skips straight to the end of the slide and
	/// the area transition. Later intro steps are not skipped.
	/// </summary>
	public override bool ClickAnykey() {
		if (status == "intro") {
			if (introStatus == "waitIntro" || introStatus == "goToComputer") {
				GoToUnlockedArea();
				UpdateHud();
				status = "toArea";
				time = 0;
				gfx.SetPosX(scene, easeX.endVal);
				computerText.HideText();
			}
		}
		return base.ClickAnykey();
	}
	
	/// <summary>
	/// If a second player joins without a character, the player select menu opens. Otherwise the
	/// prompt and HUD are refreshed.
	/// </summary>
	public override bool ChangedPlayerNumber() {
		if (main.gameData.players == 2 && main.gameData.player2Character == Character.None) {
			mainMenu.StartChoosePlayerMenu(menuId);
			return true;
		}
		mainMenu.PromptPlayerTwo(false);
		UpdateHud();
		return false;
	}
	
	public override void UpdateList() {
		if (mainMenu.selectorSkull != null) {
			mainMenu.selectorSkull.SetActive(false);
		}
	}
	
	/// <summary>
	/// "Yes" exits to the main menu. "No" resumes the music only if no pause menu is open.
	/// </summary>
	public override void AnswerQuestion(string inCallback, bool inAnswer) {
		if (inCallback == "ToMenu") {
			if (inAnswer) {
				StartExit();
			} else if (mainMenu.paused.Count == 0) {
				snd.ResumeMusic();
			}
		}
	}
	
	/// <summary>
	/// Kills and rebuilds every HUD sprite. Positions are in source pixels: half the screen size
	/// divided by maxRes gives the screen edges, so -screenHeight / (maxRes * 2) + 10 is 10 units
	/// above the bottom.
	/// </summary>
	public void UpdateHud() {
		string hudString;
		int[] textSize;
		Sprite icon;
		
		if (hud != null) {
			for (int i = 0; i < hud.Length; i++) {
				hud[i].Kill();
			}
			hud = null;
		}
		
		if (main.gameData.players == 1) {
			hud = new SpriteObject[5];
			hudString = "×" + main.gameData.continues;
			textSize = gfx.GetSmallTextSize(hudString, 0);
		} else {
			hud = new SpriteObject[7];
			if (main.gameData.player2Character == Character.Mamba) {
				icon = mainMenu.hudSprites[54];
				hudString = "p2 anna conda";
			} else if (main.gameData.player2Character == Character.SawJaw) {
				icon = mainMenu.hudSprites[55];
				hudString = "p2 john sawyer";
			} else if (main.gameData.player2Character == Character.MowMan) {
				icon = mainMenu.hudSprites[56];
				hudString = "p2 mow man";
			} else {
				icon = null;
				hudString = "";
			}
			textSize = gfx.GetSmallTextSize(hudString, 0);
			// The second player's name is right-aligned to 10 units from the right edge, with the
			// icon 19 units further left.
			hud[5] = new SpriteObject(main, "p1Icon", icon, gfx.screenWidth / (gfx.maxRes * 2) - textSize[0] - 29, -gfx.screenHeight / (gfx.maxRes * 2) + 6, mainMenu.go.transform, "Menu", 101);
			hud[6] = new SpriteObject(main, "p1Text", gfx.GetSmallTextSprite(hudString, 0, textSize, true), gfx.screenWidth / (gfx.maxRes * 2) - textSize[0] - 10, -gfx.screenHeight / (gfx.maxRes * 2) + 10, mainMenu.go.transform, "Menu", 101);
		}
		
		// The "00" format pads to two digits, so 3 continues shows as "×03".
		hudString = "×" + main.gameData.continues.ToString("00");
		textSize = gfx.GetSmallTextSize(hudString, 0);
		// The continue icon and count end 10 units left of centre, and both shift with the text
		// width.
		hud[0] = new SpriteObject(main, "ContinueIcon", mainMenu.hudSprites[52], -textSize[0] - 34, -gfx.screenHeight / (gfx.maxRes * 2) + 5, mainMenu.go.transform, "Menu", 101, 1f, 1f, false);
		hud[1] = new SpriteObject(main, "ContinueText", gfx.GetSmallTextSprite(hudString, 0, textSize, true), -textSize[0] - 10, -gfx.screenHeight / (gfx.maxRes * 2) + 10, mainMenu.go.transform, "Menu", 101, 1f, 1f, false);
		hud[2] = new SpriteObject(main, "ScoreText", (Sprite)null, 0, -gfx.screenHeight / (gfx.maxRes * 2) + 10, mainMenu.go.transform, "Menu", 101, 1f, 1f, false);
		
		if (main.gameData.player1Character == Character.Mamba) {
			icon = mainMenu.hudSprites[54];
			hudString = "anna conda";
		} else if (main.gameData.player1Character == Character.SawJaw) {
			icon = mainMenu.hudSprites[55];
			hudString = "john sawyer";
		} else if (main.gameData.player1Character == Character.MowMan) {
			icon = mainMenu.hudSprites[56];
			hudString = "mow man";
		} else {
			icon = null;
			hudString = "";
		}
		
		if (main.gameData.players == 2) {
			hudString = "p1 " + hudString;
		}
		
		textSize = gfx.GetSmallTextSize(hudString, 0);
		// The first player's icon and name sit at the bottom left. With two players the name gets
		// a "p1 " prefix.
		hud[3] = new SpriteObject(main, "p1Icon", icon, -gfx.screenWidth / (gfx.maxRes * 2) + 4, -gfx.screenHeight / (gfx.maxRes * 2) + 6, mainMenu.go.transform, "Menu", 101);
		hud[4] = new SpriteObject(main, "p1Text", gfx.GetSmallTextSprite(hudString, 0, textSize, true), -gfx.screenWidth / (gfx.maxRes * 2) + 23, -gfx.screenHeight / (gfx.maxRes * 2) + 10, mainMenu.go.transform, "Menu", 101);
	}
	
	/// <summary>
	/// inSpeed is the fade length in frames. The step is (target - start) / inSpeed, so 1 to 0 over
	/// 60 frames is -1/60 per frame. The start volume is applied at once.
	/// </summary>
	public void FadeVolume(float inStart, float inStop, int inSpeed) {
		musicVolume = inStart;
		musicVolumeTarget = inStop;
		musicChangeSpeed = (musicVolumeTarget - musicVolume) / inSpeed;
		snd.SetMusicVolume(musicVolume);
	}
	
	/// <summary>
	/// Fades from the current volume.
	/// </summary>
	public void FadeVolume(float inStop, int inSpeed) {
		FadeVolume(musicVolume, inStop, inSpeed);
	}
	
	/// <summary>
	/// Sets the volume at once and makes it the target, which ends any ramp.
	/// </summary>
	public void SetVolume(float inVol) {
		musicVolume = inVol;
		musicVolumeTarget = inVol;
		snd.SetMusicVolume(musicVolume);
	}
	
	/// <summary>
	/// Only player 1's bindings are shown on the buttons, so only player 0 or 1 changes trigger a
	/// rebuild.
	/// </summary>
	public override void IconographyUpdated(int inPlayer) {
		if (inPlayer <= 1) {
			UpdateInteractionButtons();
		}
	}
	
	public override void LanguageUpdated() {
		UpdateInteractionButtons();
	}
	
	/// <summary>
	/// Stops the typing loop and pauses the brief. Resumed unpauses the brief, but typing sound
	/// only returns when the next print starts.
	/// </summary>
	public override void Paused() {
		StopTypeSound();
		if (status == "brief") {
			computerBrief.Pause();
		}
		base.Paused();
	}
	
	public override void Resumed() {
		if (status == "brief") {
			computerBrief.UnPause();
		}
		base.Resumed();
	}
	
}
