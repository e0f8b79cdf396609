/*
 * Shows a full-screen list of difficulties that fades in, blinks its last entry, and then fades
 * out to the main menu when confirmed. Init hides the headline text, selection and skull, starts a
 * 60-frame screen fade and queues the unlock sound for loading. Update then runs the status values
 * "fadeIn", "show" and "fadeOut" in that order, and they share the time counter, which is set back
 * to 0 at each change.
 */
using System.Text;
using UnityEngine.UI;
using UnityEngine;

//Page showing differences in difficulty unlocking
public class DifficultyUnlocked : MenuPage
{
	private SpriteObject overlay; //Overlay to make things look legible.
	public override void Init(Main inMain) {
		menuId = "DifficultyMenu";
		headlineString = inMain.gameText.GetString("difficultyUnlocked");
		subheadingVer = 0;
		subheading = new string[] {
			inMain.gameText.GetString("difficulty0"),
			inMain.gameText.GetString("difficulty1"),
			inMain.gameText.GetString("difficulty2"),
			inMain.gameText.GetString("difficulty3"),
		};
		selectionStrings = new string[] { inMain.gameText.GetString("proceed")};
		base.Init (inMain);

		overlay = new SpriteObject(main, "DifficultyOverlay", Resources.LoadAll<Sprite>("Menu/DifficultyOverlay")[2], 0, 0, content.transform, "Menu", 1);
		UpdateList ();
		headline.SetActive (true);
		for (int i = 0; i < subheadingObjects.Length; i ++) {
			subheadingObjects [i].SetActive (false);
			// The last entry is drawn at full alpha and the others at half, so the newly unlocked
			// one stands out.
			subheadingObjects [i].SetAlpha((i == subheadingObjects.Length - 1 ? 1.0f : 0.5f));
		}
		selectionObjects [0].SetActive (false);
		mainMenu.selectorSkull.SetActive (false);
		main.GetFade().FadeOut(null, 60);
		status = "fadeIn";
		snd.AddLevelClip ("DifficultyUnlocked", "Audio/Gui/Gui/DifficultyUnlocked");
		main.loadManager.StartLoadLevelClipBundles ();
		main.game.hud.SetFade (0);
	}

	public override void Update (bool inUpdateControls)
	{
		if(status == "fadeIn") {
			DoFadeIn();
		} else if(status == "show") {
			time ++;
			// Index 3 is the fourth of the four subheadings, so the blink relies on all four being
			// present; it is visible for 12 frames out of every 24.
			subheadingObjects[3].SetActive (time % 24 < 12);
		} else if(status == "fadeOut") {
			DoFadeOut();
		}
	}
	private void DoFadeOut() {
		time ++;
		if(time <= 30) {
			// Music drops in a straight line over 30 frames, so at time 15 the volume is 0.5.
			snd.SetGameMusicVolume(1.0f - (time / 30.0f));
		} if(time == 60) {
			// Frame 60 matches the 60-frame FadeIn started in ClickStart.
			main.StartMainMenu();
		}
	}
	private void DoFadeIn() {
		time ++;
		// At frame 72 the hidden elements reappear, after the 60-frame fade from Init has
		// finished.
		if(time == 72) {
			headline.SetActive(true);
			for(int i = 0; i < subheadingObjects.Length; i ++) {
				subheadingObjects[i].SetActive(true);
			}
			selectionObjects[0].SetActive(true);
			mainMenu.selectorSkull.SetActive(true);
			// The sound plays only if its clip bundle has finished loading by this frame.
			if(snd.levelClips.ContainsKey("DifficultyUnlocked")) {
				snd.PlayMenuSound (snd.levelClips ["DifficultyUnlocked"]);
			}
			status = "show";
			time = 0;
		}
	}
	public override bool ClickStart(int player, int button) {
		if (InputDenied (player)) {
			return false;
		} else {
			if(button == 0) {
				status = "fadeOut";
				time = 0;
				main.GetFade().FadeIn(null, 60);
				return true;
			}
			return false;
		}
	}
	public override void Kill() {
		if (overlay != null) {
			overlay.Kill ();
			overlay = null;
		}
		base.Kill();
	}
}
