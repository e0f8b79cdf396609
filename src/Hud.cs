/*
 * Builds and runs a two-player heads-up display. It loads the HUD, avatar and portrait sprite
 * sheets. It creates a continue counter and a shared portrait with a subtitle line, and it owns
 * two PlayerHud objects that draw each player's corner. Most public methods take a 1-based player
 * number and forward to playerHud[inPlayerNr - 1], so 0 or values above 2 throw. FrameEvent is
 * meant to run once per frame: it counts down the shared portrait, advances subtitles on a
 * 60-frames-per-second clock and ticks both PlayerHud objects.
 */
using static GameText;
using UnityEngine;

public class Hud
{
	private Main main;

	private Game game;

	private Gfx gfx;

	/// <summary>
	/// Used as the localScale of every object MakeHud creates, while myRes multiplies the pixel
	/// offsets used to place them.
	/// </summary>
	private Vector3 myResVector;

	private readonly int myRes;

	/// <summary>
	/// Index 0 is player 1 and index 1 is player 2, matching the inPlayerNr - 1 conversion used
	/// throughout.
	/// </summary>
	private readonly PlayerHud[] playerHud;

	public SkipButton skipButton;

	private GameObject continueIcon;

	private SpriteRenderer continueR;

	/// <summary>
	/// Holds three objects: the "timex" sprite and two digit slots. continueObjR holds the
	/// renderers of just the two digit slots, tens first.
	/// </summary>
	private GameObject[] continueObj;

	private SpriteRenderer[] continueObjR;

	/// <summary>
	/// Everything under GUI/Hud, addressed by fixed index. GetNumberGfx reads it as rows of ten
	/// starting at index 0.
	/// </summary>
	private Sprite[] gfxArray;

	private Sprite[] avatars;

	private Sprite[] portraits;

	private readonly int numWidth;

	private GameObject portraitObj;

	private SpriteRenderer portraitR;

	private GameObject subtitleObj;

	private SpriteRenderer subtitleR;

	/// <summary>
	/// Also scales the visible subtitle alpha, so the subtitle can never be more opaque than the
	/// portrait.
	/// </summary>
	private float portraitAlpha;

	private bool portraitActive;

	/// <summary>
	/// Frames the shared portrait stays fully opaque before FrameEvent starts fading it.
	/// </summary>
	private int portraitTime;

	private bool portraitPlayer;

	/// <summary>
	/// The current subtitle list, or null when there is none or an empty array was passed.
	/// </summary>
	private Subtitle[] subtitles;

	private int subtitleIndex;

	/// <summary>
	/// Frames elapsed since ShowMainPortrait started the current list. subtitleEndTime is the frame
	/// at which the shown subtitle begins to fade.
	/// </summary>
	private int subtitleTime;

	private int subtitleEndTime;

	private float subtitleAlpha;

	/// <summary>
	/// Maps difficulty to max health (0 and 1 give 5, 2 gives 3, 3 gives 1). Only when the value
	/// changes does it push the new value to both health bars and to the start health of whichever
	/// player objects exist. Repeated calls therefore leave startHealth alone.
	/// </summary>
	public void UpdateMaxHealth()
	{
		// An unknown difficulty leaves newMaxHealth at -1, which is stored as the max health.
		int newMaxHealth = -1;
		switch (main.gameData.Difficulty)
		{
		case 0:
			newMaxHealth = 5;
			break;
		case 1:
			newMaxHealth = 5;
			break;
		case 2:
			newMaxHealth = 3;
			break;
		case 3:
			newMaxHealth = 1;
			break;
		}
		if (newMaxHealth == maxHealth)
		{
			return;
		}
		maxHealth = newMaxHealth;
		playerHud[0].UpdateMaxHealth();
		playerHud[1].UpdateMaxHealth();
		if (game.player != null)
		{
			game.player.startHealth = maxHealth;
		}
		if (game.playerB != null)
		{
			game.playerB.startHealth = maxHealth;
		}
	}

	public int GetMaxHp()
	{
		return maxHealth;
	}

	/// <summary>
	/// Starting at -1 makes the constructor's first UpdateMaxHealth call count as a change for any
	/// known difficulty. An unknown one also yields -1 and returns early.
	/// </summary>
	private int maxHealth = -1;

	public Hud(Main inMain)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		myRes = gfx.myRes;
		myResVector = gfx.myResVector;
		// The sprite arrays must load before the MakeHud calls below, because several MakeHud
		// cases read gfxArray.
		gfxArray = Resources.LoadAll<Sprite>("GUI/Hud");
		avatars = Resources.LoadAll<Sprite>("GUI/Avatar");
		portraits = Resources.LoadAll<Sprite>("GUI/Portraits");
		playerHud = new PlayerHud[2];
		playerHud[0] = new PlayerHud(main, this, 0);
		playerHud[1] = new PlayerHud(main, this, 1);
		skipButton = new SkipButton(main);
		_ = gfx.screenWidth / 2;
		_ = myRes;
		numWidth = 7 * myRes;
		// The icon sits 19 scaled pixels left of centre. With screenWidth 640 and myRes 2 it lands
		// at x 282, the "x" at 332 and the two digits at 348 and 362.
		int continueX = gfx.screenWidth / 2 - 19 * myRes;
		continueObj = new GameObject[3];
		continueIcon = MakeHud("continue", continueX, gfx.screenHeight - 24 * myRes, "continueIcon");
		continueR = continueIcon.GetComponent<SpriteRenderer>();
		continueObj[0] = MakeHud("timex", continueX + 25 * myRes, gfx.screenHeight - 20 * myRes, "continueTime");
		continueObj[1] = MakeHud("time", continueX + 33 * myRes, gfx.screenHeight - 20 * myRes, "continueTime");
		continueObj[2] = MakeHud("time", continueX + 40 * myRes, gfx.screenHeight - 20 * myRes, "continueTime");
		continueObjR = new SpriteRenderer[2];
		continueObjR[0] = continueObj[1].GetComponent<SpriteRenderer>();
		continueObjR[1] = continueObj[2].GetComponent<SpriteRenderer>();
		// Starts the ones digit on sprite 0, which is GetNumberGfx(0).
		continueObjR[1].sprite = gfxArray[0];
		continueObj[0].SetActive(value: false);
		continueObj[1].SetActive(value: false);
		continueObj[2].SetActive(value: false);
		continueIcon.SetActive(value: false);
		portraitObj = MakeHud("portrait", 0, 0, "mainPortrait");
		portraitR = portraitObj.GetComponent<SpriteRenderer>();
		subtitleObj = MakeHud("subtitle", 0, 0, "subtitle");
		subtitleR = subtitleObj.GetComponent<SpriteRenderer>();
		// Makes the portrait transparent and, through SetSubtitleFade, the subtitle as well, since
		// 0 × subtitleAlpha is 0. It must run after portraitR and subtitleR are assigned.
		SetPortraitFade(0f);
		playerHud[0].StartHealth(0, 0);
		// Player 1's block is anchored at x 0 and player 2's at the full screen width.
		playerHud[1].StartHealth(gfx.screenWidth, 0);
		// Max health is settled before both bars are filled with the initial value 100.
		UpdateMaxHealth();
		ShowHealth(1, 100);
		ShowHealth(2, 100);
	}

	/// <summary>
	/// Maps a name to a fixed gfxArray index, and unknown names return null. "armorbar" and
	/// "armorbg" use the same sprites as GetHealthbar(7) and GetHealthbarBg(7).
	/// </summary>
	public Sprite GetGfx(string inVer)
	{
		switch (inVer)
		{
		case "zero0":
			return gfxArray[20];
		case "zero1":
			return gfxArray[22];
		case "eternal":
			return gfxArray[21];
		case "armorbar":
			return gfxArray[42];
		case "armorbg":
			return gfxArray[44];
		case "bossbg":
			return gfxArray[53];
		case "playerbg":
			return gfxArray[144];
		case "playerpoint":
			return gfxArray[145];
		case "playerbar":
			return gfxArray[67];
		case "playerfront":
			return gfxArray[68];
		case "Mamba":
			return gfxArray[54];
		case "SawJaw":
			return gfxArray[55];
		case "MowMan":
			return gfxArray[56];
		case "MambaD":
			return gfxArray[73];
		case "SawJawD":
			return gfxArray[74];
		case "MowManD":
			return gfxArray[75];
		case "revivebtn1":
			return gfxArray[45];
		case "revivebtn2":
			return gfxArray[46];
		case "revivebar":
			return gfxArray[36];
		case "arrowup":
			return gfxArray[76];
		case "arrowdown":
			return gfxArray[77];
		case "criticalA":
			return gfxArray[85];
		case "criticalB":
			return gfxArray[86];
		default:
			return null;
		}
	}

	/// <summary>
	/// An entry of -1 leaves a null gap in the result; for example (3, -1, 5) gives [gfxArray[3],
	/// null, gfxArray[5]]. Any other out-of-range index throws.
	/// </summary>
	public Sprite[] GetGfxFrames(params int[] inFrames)
	{
		Sprite[] frames = new Sprite[inFrames.Length];
		for (int i = 0; i < inFrames.Length; i++)
		{
			if (inFrames[i] != -1)
			{
				frames[i] = gfxArray[inFrames[i]];
			}
		}
		return frames;
	}

	public Sprite GetGfxFrame(int inFrame)
	{
		return gfxArray[inFrame];
	}

	public Sprite GetAvatarFrame(int inFrame)
	{
		return avatars[inFrame];
	}

	public Sprite GetPortrait(int inframe)
	{
		return portraits[inframe];
	}

	/// <summary>
	/// Unknown names return null. "29" and "29_B" share portrait 39.
	/// </summary>
	public Sprite GetPortrait(string name)
	{
		switch (name)
		{
		case "Mamba":
			return portraits[25];
		case "SawJaw":
			return portraits[26];
		case "MowMan":
			return portraits[27];
		case "Tony":
			return portraits[29];
		case "1_3":
			return portraits[37];
		case "1_3S":
			return portraits[38];
		case "6_2":
			return portraits[53];
		case "29":
			return portraits[39];
		case "29_B":
			return portraits[39];
		case "Police":
			return portraits[40];
		case "2":
			return portraits[32];
		case "Teddy":
			return portraits[8];
		case "8":
			return portraits[30];
		case "9_2":
			return portraits[45];
		case "GarbageVehicle":
			return portraits[31];
		case "Dean":
			return portraits[10];
		case "Zoe":
			return portraits[36];
		case "Sonny":
			return portraits[13];
		case "SonnyMelted":
			return portraits[35];
		case "Ringo":
			return portraits[14];
		case "Jeff":
			return portraits[34];
		case "Sisters":
			return portraits[15];
		case "Sister1":
			return portraits[42];
		case "Sister2":
			return portraits[43];
		case "Tyler":
			return portraits[16];
		case "Pilot":
			return portraits[41];
		case "Shogun":
			return portraits[19];
		case "PoliceMech":
			return portraits[46];
		case "Drunk":
			return portraits[48];
		case "StashGuy":
			return portraits[33];
		default:
			return null;
		}
	}

	/// <summary>
	/// The index is inVer * 10 + inVal, so digit 7 in set 2 is gfxArray[27]. Values outside 0–9
	/// fall into a neighbouring set.
	/// </summary>
	public Sprite GetNumberGfx(int inVal, int inVer = 0)
	{
		return gfxArray[inVer * 10 + inVal];
	}

	/// <summary>
	/// Versions 0 and 4 share bar sprite 51 but differ in background (50 vs 39). Version 8 has its
	/// own bar but falls to the default background 40.
	/// </summary>
	public Sprite GetHealthbar(int inVersion)
	{
		switch (inVersion)
		{
		case 0:
			return gfxArray[51];
		case 4:
			return gfxArray[51];
		case 6:
			return gfxArray[72];
		case 7:
			return gfxArray[42];
		case 8:
			return gfxArray[78];
		default:
			return gfxArray[41];
		}
	}

	public Sprite GetHealthbarBg(int inVersion)
	{
		switch (inVersion)
		{
		case 0:
			return gfxArray[50];
		case 4:
			return gfxArray[39];
		case 6:
			return gfxArray[71];
		case 7:
			return gfxArray[44];
		default:
			return gfxArray[40];
		}
	}

	/// <summary>
	/// Matches GetHealthbarBg for 0 and 4, but every other version gets 44 rather than 40.
	/// </summary>
	public Sprite GetArmorBg(int inVersion)
	{
		if (inVersion == 0)
		{
			return gfxArray[50];
		}
		if (inVersion == 4)
		{
			return gfxArray[39];
		}
		return gfxArray[44];
	}

	/// <summary>
	/// Versions 0 and 6 give 60, version 4 gives 35 and all others give 15.
	/// </summary>
	public int GetHealthbarWidth(int inVersion)
	{
		switch (inVersion)
		{
		case 0:
			return 60;
		case 4:
			return 35;
		case 6:
			return 60;
		default:
			return 15;
		}
	}

	public int GetHealthbarHeight(int inVersion)
	{
		if (inVersion == 4)
		{
			return 5;
		}
		return 4;
	}

	/// <summary>
	/// Passes the player's kill count and a 1/0 flag for game.killsComplete. The add-kill flash
	/// plays only when inFlash is set.
	/// </summary>
	public void ShowGameKills(int inPlayerNr, bool inFlash = false)
	{
		playerHud[inPlayerNr - 1].ShowKills((inPlayerNr == 1) ? game.player1Kills : game.player2Kills, game.killsComplete ? 1 : 0);
		if (inFlash)
		{
			playerHud[inPlayerNr - 1].FlashAddKill();
		}
	}

	public void FlashCritical(int inPlayerNr)
	{
		playerHud[inPlayerNr - 1].FlashCritical();
	}

	public void ShowGameTime(int inTime)
	{
	}

	public void ShowGameTime(bool inVal)
	{
	}

	public void ShowContinues(int inContinues)
	{
		// The leading "0" guarantees at least two characters, so 7 becomes "07" and shows 0 and 7,
		// while 12 becomes "012" and shows 1 and 2. Counts of 100 or more show only their last two
		// digits.
		string digits = "0" + inContinues;
		int lastIndex = digits.Length - 1;
		for (int i = 0; i < 2; i++)
		{
			// With i = 0 this reads the tens digit (digits[lastIndex - 1]); with i = 1 it reads the ones
			// digit (digits[lastIndex]). Slot 0 draws the tens digit and slot 1 draws the ones digit.
			continueObjR[i].sprite = GetNumberGfx(int.Parse(digits[lastIndex - (1 - i)].ToString()));
		}
	}

	public void DefaultThrowableGfx(int inPlayerNr, string inThrow)
	{
		playerHud[inPlayerNr - 1].DefaultThrowableGfx(inThrow);
	}

	public void SetThrowableGfx(int inPlayerNr, Sprite inGfx)
	{
		playerHud[inPlayerNr - 1].SetThrowableGfx(inGfx);
	}

	public void ShowWeapon(int inPlayerNr, string inWeapon, int inAmmo)
	{
		playerHud[inPlayerNr - 1].ShowWeapon(inWeapon, inAmmo);
	}

	public void ShowAmmo(int inPlayerNr, int inAmmo)
	{
		playerHud[inPlayerNr - 1].ShowAmmo(inAmmo);
	}

	public void ShowThrowable(int inPlayerNr, string inThrow, int inThrowAmmo)
	{
		playerHud[inPlayerNr - 1].ShowThrowable(inThrow, inThrowAmmo);
	}

	public void ShowThrowAmmo(int inPlayerNr, int inThrowAmmo)
	{
		playerHud[inPlayerNr - 1].ShowThrowAmmo(inThrowAmmo);
	}

	public void ResetAwards()
	{
	}

	public void ShowAward(string inVer, bool inOn)
	{
	}

	/// <summary>
	/// The portrait holds full alpha for portraitTime frames, then loses 0.1 alpha per frame and is
	/// done after about ten more frames.
	/// </summary>
	public void FrameEvent()
	{
		if (portraitActive)
		{
			portraitTime--;
			if (portraitTime <= 0)
			{
				SetPortraitFade(portraitAlpha - 0.1f);
				if (portraitAlpha <= 0f)
				{
					portraitActive = false;
				}
			}
		}
		if (subtitles != null && subtitleIndex < subtitles.Length)
		{
			subtitleTime++;
			// startTime is in seconds and subtitleTime in frames, so a startTime of 2.5 is reached
			// on frame 150. ShowSubtitle advances the index, so each entry is shown once.
			if (subtitleTime / 60f >= subtitles[subtitleIndex].startTime)
			{
				ShowSubtitle(subtitles[subtitleIndex]);
			}
			// Once the last subtitle is shown, the index equals the array length and this block
			// stops running. That final subtitle then disappears only with the portrait fade,
			// through the alpha product in SetSubtitleFade.
			if (subtitleTime >= subtitleEndTime && subtitleAlpha > 0f)
			{
				SetSubtitleFade(subtitleAlpha - 0.1f);
			}
		}
		playerHud[0].FrameEvent();
		playerHud[1].FrameEvent();
	}

	public void StartFade(int inTo = 100, int inTime = 30)
	{
		playerHud[0].StartFade(inTo, inTime);
		playerHud[1].StartFade(inTo, inTime);
	}

	/// <summary>
	/// Applies the alpha at once to both player HUDs and clears their fadeOn flags.
	/// </summary>
	public void SetFade(float inFade = 1f)
	{
		playerHud[0].SetHudFade(inFade);
		playerHud[0].fadeOn = false;
		playerHud[1].SetHudFade(inFade);
		playerHud[1].fadeOn = false;
	}

	public void SetPortraitFade(float inVal)
	{
		portraitAlpha = inVal;
		Color color = portraitR.color;
		color.a = inVal;
		portraitR.color = color;
		// Re-applies the subtitle alpha because its visible value is the product with the portrait
		// alpha. For example, portrait 0.5 and subtitle 1 give 0.5.
		SetSubtitleFade(subtitleAlpha);
	}

	public void SetSubtitleFade(float inVal)
	{
		subtitleAlpha = inVal;
		Color color = subtitleR.color;
		color.a = inVal * portraitAlpha;
		subtitleR.color = color;
	}

	public void ClearPortraits()
	{
		playerHud[0].ClearPortrait();
		playerHud[1].ClearPortrait();
		ClearPortrait();
	}

	/// <summary>
	/// All three overloads return at once when the subtitles setting is off. Player 2 calls without
	/// subtitles reach ShowMainPortrait, which returns on a null list, so they show nothing.
	/// </summary>
	public void ShowPortrait(int inPlayerNr, string inName, int inTime, Subtitle[] inSubtitle = null)
	{
		if (!main.gameText.subtitles)
		{
			return;
		}
		// Player 2 portraits and any portrait with subtitles use the shared main portrait. Only
		// the remaining cases go to the player's own corner.
		if (inPlayerNr == 2 || inSubtitle != null)
		{
			ShowMainPortrait(inPlayerNr, GetPortrait(inName), inTime, inSubtitle);
		}
		else
		{
			playerHud[inPlayerNr - 1].ShowPortrait(GetPortrait(inName), inTime);
		}
	}

	/// <summary>
	/// The frame indexes portraits directly, so an out-of-range value throws.
	/// </summary>
	public void ShowPortrait(int inPlayerNr, int inFrame, int inTime, Subtitle[] inSubtitle = null)
	{
		if (!main.gameText.subtitles)
		{
			return;
		}
		if (inPlayerNr == 2 || inSubtitle != null)
		{
			ShowMainPortrait(inPlayerNr, portraits[inFrame], inTime, inSubtitle);
		}
		else
		{
			playerHud[inPlayerNr - 1].ShowPortrait(portraits[inFrame], inTime);
		}
	}

	public void ShowPortrait(int inPlayerNr, Sprite inSprite, int inTime, Subtitle[] inSubtitle = null)
	{
		if (!main.gameText.subtitles)
		{
			return;
		}
		if (inPlayerNr == 2 || inSubtitle != null)
		{
			ShowMainPortrait(inPlayerNr, inSprite, inTime, inSubtitle);
		}
		else
		{
			playerHud[inPlayerNr - 1].ShowPortrait(inSprite, inTime);
		}
	}

	/// <summary>
	/// Restarts both subtitle clocks for the new list. A first entry with startTime 0 shows
	/// immediately. Otherwise the subtitle object is hidden until FrameEvent reaches that entry's
	/// start time, and an empty array is turned into null so FrameEvent skips it.
	/// </summary>
	public void ShowMainPortrait(int inPlayerNr, Sprite inPortrait, int inTime, Subtitle[] inSubtitle = null)
	{
		if (inSubtitle == null)
		{
			return;
		}
		portraitActive = true;
		portraitPlayer = inPlayerNr != 2;
		portraitR.sprite = inPortrait;
		portraitTime = inTime;
		SetPortraitFade(1f);
		subtitles = inSubtitle;
		if (inSubtitle != null)
		{
			subtitleIndex = 0;
			subtitleTime = 0;
			if (subtitles.Length == 0)
			{
				subtitles = null;
			}
			else if (subtitles[0].startTime == 0f)
			{
				ShowSubtitle(subtitles[0]);
			}
			else
			{
				subtitleEndTime--;
				subtitleObj.SetActive(value: false);
			}
		}
		gfx.SetPos(subtitleObj, gfx.screenWidth / 2f - 50 * myRes, gfx.screenHeight - 16 * myRes);
		// The portrait goes 8 scaled pixels left of the subtitle's x and uses the renderer bounds
		// of the sprite assigned above. Setting the sprite after this line would position it by
		// the previous sprite's size.
		gfx.SetPos(portraitObj, subtitleObj.transform.position.x - 8 * myRes - portraitR.bounds.size.x, gfx.screenHeight - portraitR.bounds.size.y - 8 * myRes);
	}

	public void ShowSubtitle(Subtitle inSubtitle)
	{
		// The end frame is the current frame plus displayTime seconds × 60. Shown at frame 150
		// with displayTime 3, the subtitle starts fading at frame 330.
		subtitleEndTime = subtitleTime + (int)(inSubtitle.displayTime * 60f);
		subtitleR.sprite = gfx.GetSubtitleSprite(inSubtitle, "left", "bottom");
		// The object is made visible only while the subtitles setting is on.
		subtitleObj.SetActive(main.gameText.subtitles && inSubtitle != null);
		SetSubtitleFade(1f);
		subtitleIndex++;
	}

	/// <summary>
	/// Clears only the shared portrait. Setting its alpha to 0 also hides the subtitle through the
	/// alpha product.
	/// </summary>
	public void ClearPortrait()
	{
		portraitActive = false;
		portraitR.sprite = null;
		portraitTime = 0;
		SetPortraitFade(0f);
	}

	/// <summary>
	/// Each slot shows live health if its player is on. If that player is the one waiting on a
	/// valid revive, the slot shows an empty bar. Otherwise it shows an empty bar with the
	/// character name plus "D" (e.g. "MambaD", a key GetGfx knows). Slot 2 in a one-player game is
	/// reset without an avatar and set to "none".
	/// </summary>
	public void UpdateHud()
	{
		if (game.playerOnA)
		{
			playerHud[0].ResetHud();
			ShowHealth(1, game.player.health);
		}
		else if (game.revivePlayer.playerNr == 1 && game.revivePlayer.isOK)
		{
			playerHud[0].ResetHud();
			ShowHealth(1, 0);
		}
		else
		{
			playerHud[0].ResetHud();
			ShowHealth(1, 0);
			SetAvatar(1, main.gameData.player1Character + "D");
		}
		if (game.playerOnB)
		{
			playerHud[1].ResetHud();
			ShowHealth(2, game.playerB.health);
		}
		else if (game.revivePlayer.playerNr == 2 && game.revivePlayer.isOK)
		{
			playerHud[1].ResetHud();
			ShowHealth(2, 0);
		}
		else if (main.gameData.players == 2)
		{
			playerHud[1].ResetHud();
			ShowHealth(2, 0);
			SetAvatar(2, main.gameData.player2Character + "D");
		}
		else
		{
			playerHud[1].ResetHud(inAvatar: false);
			SetAvatar(2, "none");
		}
		ShowGameKills(1);
		// Player 2's kills are refreshed only in two-player games, unlike UpdateKills.
		if (main.gameData.players == 2)
		{
			ShowGameKills(2);
		}
		UpdateAwardPos();
	}

	public void UpdateAwardPos()
	{
	}

	/// <summary>
	/// Every object goes on the "GUI" sorting layer at (inX, -inY), so larger inY moves it down in
	/// Unity's y-up space. Orders stack background (-2), side (-1), health (10), health top (11),
	/// critical (12) and portrait/subtitle (1100). An unrecognised inVer still yields an object,
	/// with no sprite.
	/// </summary>
	public GameObject MakeHud(string inVer, int inX, int inY, string inName)
	{
		GameObject gameObject = new GameObject(inName);
		SpriteRenderer spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
		switch (inVer)
		{
		case "kill":
			spriteRenderer.sprite = GetNumberGfx(0);
			break;
		case "ammo":
			spriteRenderer.sprite = GetNumberGfx(0);
			break;
		case "background":
			spriteRenderer.sprite = gfxArray[81];
			spriteRenderer.sortingOrder = -2;
			break;
		case "backgroundSide":
			spriteRenderer.sprite = gfxArray[82];
			spriteRenderer.sortingOrder = -1;
			break;
		case "healthbg":
			spriteRenderer.sprite = gfxArray[23];
			break;
		case "health":
			spriteRenderer.sortingOrder = 10;
			break;
		case "healthtop":
			spriteRenderer.sprite = gfxArray[49];
			spriteRenderer.sortingOrder = 11;
			break;
		case "bullet":
			spriteRenderer.sprite = gfx.GetEffectFrame(178);
			spriteRenderer.sortingOrder = 1;
			break;
		case "throw":
			spriteRenderer.sprite = null;
			spriteRenderer.sortingOrder = -1;
			break;
		case "throwmask":
			spriteRenderer.sprite = null;
			spriteRenderer.sortingOrder = 5;
			break;
		case "stash":
			spriteRenderer.sprite = gfxArray[31];
			break;
		case "bounty":
			spriteRenderer.sprite = gfxArray[32];
			break;
		case "continue":
			spriteRenderer.sprite = gfxArray[52];
			break;
		case "timex":
			spriteRenderer.sprite = gfxArray[20];
			break;
		case "skull0":
			spriteRenderer.sprite = gfxArray[29];
			break;
		case "skull1":
			spriteRenderer.sprite = gfxArray[28];
			break;
		case "critical":
			spriteRenderer.sortingOrder = 12;
			break;
		case "portrait":
			spriteRenderer.sortingOrder = 1100;
			break;
		case "subtitle":
			spriteRenderer.sortingOrder = 1100;
			// Created inactive so nothing shows until ShowSubtitle or ShowMainPortrait enables it.
			gameObject.SetActive(value: false);
			break;
		}
		spriteRenderer.sortingLayerName = "GUI";
		gameObject.transform.localScale = myResVector;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.y = -inY;
		localPosition.x = inX;
		gameObject.transform.localPosition = localPosition;
		return gameObject;
	}

	public void SetAvatar(int inPlayerNr, string inCharachter)
	{
		playerHud[inPlayerNr - 1].SetCharachter(inCharachter);
	}

	public void ShowHealth(int inPlayerNr, int inVal)
	{
		playerHud[inPlayerNr - 1].ShowHealth(inVal);
	}

	/// <summary>
	/// Updates the bar and then flashes hurt, while SetHealth only updates the bar.
	/// </summary>
	public void ShowRemoveHealth(int inPlayerNr, int inVal)
	{
		ShowHealth(inPlayerNr, inVal);
		playerHud[inPlayerNr - 1].FlashHurt();
	}

	public void SetHealth(int inPlayerNr, int inVal)
	{
		ShowHealth(inPlayerNr, inVal);
	}

	public void ShowAddHealth(int inPlayerNr, int inVal)
	{
		ShowHealth(inPlayerNr, inVal);
		FlashAddHealth(inPlayerNr);
	}

	public void FlashAddHealth(int inPlayerNr)
	{
		playerHud[inPlayerNr - 1].FlashAddHealth();
	}

	public void FlashHurt(int inPlayerNr)
	{
		playerHud[inPlayerNr - 1].FlashHurt();
	}

	public void FlashWeapon(int inPlayerNr)
	{
		playerHud[inPlayerNr - 1].FlashWeapon();
	}

	public void FlashThrowable(int inPlayerNr)
	{
		playerHud[inPlayerNr - 1].FlashThrowable();
	}

	/// <summary>
	/// Also returns the continue icon to its normal colour, whichever player is given.
	/// </summary>
	public void StopFlash(int inPlayerNr)
	{
		playerHud[inPlayerNr - 1].StopFlash();
		gfx.SetNormalColor(continueR);
	}

	public void FlashContinue()
	{
		gfx.SetPickupColor(continueR);
	}

	public void HideKills()
	{
		UpdateHud();
	}

	/// <summary>
	/// Uses the same y negation as MakeHud, so it takes coordinates in the same form as creation.
	/// </summary>
	private void SetPos(GameObject inG, float inX, float inY)
	{
		Vector3 localPosition = inG.transform.localPosition;
		localPosition.x = inX;
		localPosition.y = 0f - inY;
		inG.transform.localPosition = localPosition;
	}

	public void Reset()
	{
		UpdateHud();
	}

	/// <summary>
	/// Refreshes both slots even in one-player games.
	/// </summary>
	public void UpdateKills()
	{
		ShowGameKills(1);
		ShowGameKills(2);
	}

	public void SetCoolDown(int inPlayerNr, float inVal)
	{
		playerHud[inPlayerNr - 1].SetCoolDown(inVal);
	}
}
