using UnityEngine;

/// <summary>
/// Start menu.
/// </summary>
public class StartMenu : MenuPage {

	/// <summary>
	/// Entries 0 to 4 must match the cases in ClickStart.
	/// </summary>
	public override void Init(Main inMain) {
		menuId = "StartMenu";
		headlineString = inMain.gameText.GetString("mainMenu");
			
		selectionStrings = new string[5];
		selectionStrings[0] = inMain.gameText.GetString("1player");
		selectionStrings[1] = inMain.gameText.GetString("2player");
		selectionStrings[2] = inMain.gameText.GetString("options");
		selectionStrings[3] = inMain.gameText.GetString("credits");
		selectionStrings[4] = inMain.gameText.GetString("exitGame");
		
		base.Init(inMain);
	}

	/// <summary>
	/// Pressed a button
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	/// <param name="button">Button pressed</param>
	public override bool ClickStart (int player, int button) {
		if (InputDenied(player) || button != 0)
			return false;

		switch (selection) {
			//Singleplayer, Multiplayer: load slot menu
			case 0:
			case 1:
				// main is read into a local before the menu switch, and the player count is then
				// set through that local. Entry 0 sets 1 player and entry 1 sets 2.
				Main mainRef = main;
				mainMenu.StartSlotMenu();
				mainRef.mainMenu.ChangePlayerNumber(selection+1);
				return true;
			//Options	
			case 2:
				mainMenu.StartOptionMenu();
				return true;
			//Credits
			case 3:
				// Credits fade in over 60 updates. Update lowers music in step and opens the
				// credits when time reaches 60.
				status = "toCredits";
				time = 0;
				main.GetFade().FadeIn(null, 60);
				return true;
			//Exit
			case 4:
				Application.Quit();
				return true;
		}
		return false;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
    public override void Update(bool inUpdateControls) {
		time++;
		if (status == "toCredits") {
			// Volume falls linearly. At time 30 it is 0.5, and at 60 it is 0.
			main.snd.SetMusicVolume(1-time/60.0f);
			if (time == 60) {
				mainMenu.StartCredits("LogoMenu");
			}
		}
    }
	
	/// <summary>
	/// Pressed back
	/// </summary>
	/// <returns><c>true</c> if input was successful, <c>false</c> if not</returns>
	/// <param name="player">Player pressing</param>
	public override bool ClickBack(int player) {
		if (InputDenied(player))
			return false;
		// Leaving the main menu resets to a single player.
		if (main.gameData.players != 1)
			mainMenu.ChangePlayerNumber(1);

		snd.StopMusic();
		mainMenu.StartIntro();
		return true;
	}
}
