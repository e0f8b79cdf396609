using UnityEngine;

/// <summary>
/// An area's brief on the computer screen: the voice "Audio/GUI/ComputerMap/Brief/BriefArea<n>"
/// with its subtitles (gameText "brief<n>"), the map music turned down meanwhile. It ends by
/// itself or on engage (skipClicked) and goes on to the area's bounties. The game-complete brief
/// ("BriefComplete") ends the run with the credits.
/// </summary>
public class ComputerBrief
{
	public bool skipClicked;

	private Main main;
	private Gfx gfx;
	private Snd snd;
	private ComputerMap computerMap;

	private SpriteObject title;
	private SpriteObject subtitle;
	private GameText.Subtitle[] subtitles;
	private int subtitleIndex;
	private AudioSource voice;

	private string status = "idle";
	private bool gameComplete;
	// Set when a brief ends before the area's first download intro, which hands back to the brief
	// when it is done: that second call goes straight on to the bounties.
	private bool watched;
	private int time;
	private int length;

	public ComputerBrief(Main inMain, ComputerMap inComputerMap)
	{
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;
		computerMap = inComputerMap;
	}

	public void Start(bool inGameComplete)
	{
		gameComplete = inGameComplete;
		skipClicked = false;
		time = 0;

		if (!gameComplete && watched && main.gameData.GetAreaShown()) {
			watched = false;
			// The caller sets the map's status after this, so the hand-over waits for FrameEvent.
			status = "toLevel";
			return;
		}

		string tName = gameComplete ? "BriefComplete" : "BriefArea" + (main.gameData.GetAreaNr() + 1);
		subtitles = main.gameText.GetSubtitle(gameComplete ? "briefComplete" : "brief" + (main.gameData.GetAreaNr() + 1));
		subtitleIndex = 0;

		// The brief lasts as long as its voice or its subtitles, whichever is longer, and 2
		// seconds at least.
		length = 120;
		AudioClip tClip = Resources.Load<AudioClip>("Audio/GUI/ComputerMap/Brief/" + tName);
		if (tClip != null) {
			voice = snd.GetMenuAudioSource();
			voice.clip = tClip;
			voice.Play();
			length = Mathf.Max(length, (int)(tClip.length * 60));
		}
		if (subtitles != null) {
			for (int i = 0; i < subtitles.Length; i++) {
				length = Mathf.Max(length, (int)((subtitles[i].startTime + subtitles[i].displayTime) * 60));
			}
		}
		length += 30;

		// The game-complete brief has no computer screen: it is drawn centred on the menu.
		Transform tParent = gameComplete ? main.mainMenu.go.transform : computerMap.screen.transform;
		int tCentreX = gameComplete ? 0 : 160;
		int tY = gameComplete ? 40 : 110;
		subtitle = new SpriteObject(main, "BriefSubtitle", null, tCentreX, tY, tParent, "Menu", gameComplete ? 101 : 40);
		if (!gameComplete) {
			title = new SpriteObject(main, "BriefTitle", null, 20, 20, tParent, "Menu", 40);
			computerMap.StartPrint(title, main.gameText.GetString("turf-" + (main.gameData.GetAreaNr() + 1)));
		}

		computerMap.FadeVolume(0.3f, 30);
		computerMap.computerKeys.SetActiveKeys(false, false, false, true, false, false);
		status = "play";
	}

	public void FrameEvent()
	{
		if (status == "toLevel") {
			status = "idle";
			computerMap.StartToLevel();
			return;
		}
		if (status != "play") {
			return;
		}
		time++;

		if (subtitles != null && subtitleIndex < subtitles.Length) {
			GameText.Subtitle tSub = subtitles[subtitleIndex];
			if (time == (int)(tSub.startTime * 60) + 1) {
				subtitle.SetSprite(gfx.GetSubtitleSprite(tSub, "center", "top"));
			} else if (time >= (int)((tSub.startTime + tSub.displayTime) * 60)) {
				subtitle.SetSprite(null);
				subtitleIndex++;
			}
		}

		if (skipClicked || time >= length) {
			End();
		}
	}

	private void End()
	{
		status = "idle";
		Clear();
		computerMap.FadeVolume(1f, 60);
		if (gameComplete) {
			main.gameData.SetMapStatus("area");
			main.mainMenu.StartCredits("LogoMenu");
			return;
		}
		watched = !main.gameData.GetAreaShown();
		computerMap.StartToLevel();
	}

	private void Clear()
	{
		if (voice != null) {
			snd.ReturnMenuLoop(voice);
			voice = null;
		}
		if (title != null) {
			computerMap.StopPrint();
			title.Kill();
			title = null;
		}
		if (subtitle != null) {
			subtitle.Kill();
			subtitle = null;
		}
		subtitles = null;
	}

	public void Pause()
	{
		if (voice != null) {
			voice.Pause();
		}
	}

	public void UnPause()
	{
		if (voice != null) {
			voice.UnPause();
		}
	}

	public void Kill()
	{
		Clear();
		main = null;
		gfx = null;
		snd = null;
		computerMap = null;
	}
}
