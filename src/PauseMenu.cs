/*
 * Builds and runs the in-game pause menu on top of the shared MenuPage machinery. Init picks which
 * entries exist, fills their labels, draws six trophy sprites from the current game's kill, death
 * and stash counts, mutes sound and takes over the skip button. ClickStart maps the highlighted
 * index to an action or a sub-menu. Confirmations come back through AnswerQuestion, and Kill
 * removes the trophies and turns music back on.
 */
using UnityEngine;


public class PauseMenu : MenuPage
{
	
	/// <summary>
	/// Each index starts at -1, meaning the entry is absent. ClickStart compares the current
	/// selection against these values to pick an action.
	/// </summary>
	private int resume = -1;
	private int changeChar = -1;
	private int changePlayer = -1;
	private int option = -1;
	private int restart = -1;
	private int devMenu = -1;
	private int cheatMenu = -1;
	private int quit = -1;
	
	/// <summary>
	/// Set once in Init. When true, the join/kick entry is drawn at half alpha, and clicking it is
	/// consumed without doing anything.
	/// </summary>
	bool lockChangePlayer = false;
	
	/// <summary>
	/// The six sprites are shown and hidden along with the menu and are destroyed in Kill.
	/// </summary>
	private SpriteObject[] trophies;
	
	public override void Init(Main inMain)
	{	
		menuId = "PauseMenu";
		// The trophy sprites use 40 + orderOffset, so this raise applies to them as well as to the
		// base menu.
		orderOffset += 100;
		
		menuSelectionSeperation = 39;
		outlineEnabled = true;
		
		headlineString = inMain.gameText.GetString("gamePaused");
		
		
		// Indexes follow display order. The cheat entry only exists when cheats are allowed, which
		// shifts quit: with cheats quit is 6 and selectionStrings holds 7 entries, without them quit is 5 and selectionStrings
		// holds 6.
		int i = 0;
		resume = i++;
		changeChar = i++;
		changePlayer = i++;
		option = i++;
		restart = i++;
		if(inMain.gameData.CheatAllowed)
			cheatMenu = i++;
		quit = i++;
		
		selectionStrings = new string[i];
		if(resume != -1) 
			selectionStrings[resume] = inMain.gameText.GetString("resume");
		if(changeChar != -1)
			selectionStrings[changeChar] = inMain.gameText.GetString("changeCharacter");
		if(changePlayer != -1)
			selectionStrings[changePlayer] = inMain.gameData.players == 2 ?
				inMain.gameText.GetString("kickPlayer2") : 
				inMain.gameText.GetString("joinPlayer2");
		if(option != -1)
			selectionStrings[option] = inMain.gameText.GetString("options");
		if(restart != -1)
			selectionStrings[restart] = inMain.gameText.GetString("restart");
		if(devMenu != -1)
			selectionStrings[devMenu] = "developer menu";
		if(cheatMenu != -1)
			selectionStrings[cheatMenu] = inMain.gameText.GetString("cheatMenu");
		if(quit != -1)
			selectionStrings[quit] = inMain.gameText.GetString("quit");
		
		// selectionStrings must be filled before base.Init, and selectionObjects is read only after it. From
		// here on the code uses main and mainMenu rather than inMain.
		base.Init(inMain);

		// The entry is locked if the main menu disallows player changes or the stored game status
		// is anything other than "play".
		lockChangePlayer = !mainMenu.canChangePlayers || main.mainMenu.storedGameStatus != "play";
		
		if(lockChangePlayer)
			selectionObjects[changePlayer].SetAlpha(0.5f);
		
		// Integer math, so with menuSeperationWidth 100 and menuWidth 3 the result is
		// -(100*2/2)-64 = -164. The other trophies are offset to the right of this x.
		int trophyX = -(menuSeperationWidth * (menuWidth - 1) / 2) - 64;
		
		int player1Kills = main.game.player1Kills;
		int player2Kills = main.game.player2Kills;
		
		int deaths = main.game.deaths;
		
		int stashes = 0;
		for(int d = 0; d < main.game.stashTaken.Length; d++)
		{
			if(main.game.stashTaken[d])
				stashes++;
		}
		
		bool killComplete = main.game.killsComplete;
		// The threshold of 3 matches the "/3" shown on the stash counter.
		bool stashComplete = stashes >= 3;
		// The survival trophy counts as complete only when no deaths have been recorded.
		bool killsSurvivalComplete = (deaths < 1);
		
		
		trophies = new SpriteObject[6];
		
		// Each trophy takes one of two hudSprites indexes, chosen by whether its goal is complete.
		trophies[0] = new SpriteObject(main, "KillTrophy", mainMenu.hudSprites[killComplete ? 163 : 160], trophyX, (int)headline.y + 31, content.transform, "Menu", 40 + orderOffset, 1.0f, 1.0f, true);
		// Total kills are clamped to killsNeeded and padded to two digits. For example, 5+2 kills
		// with 20 needed shows "07/20", and 15+9 with 20 needed shows "20/20".
		trophies[1] = new SpriteObject(main, "KillCounter", gfx.GetSmallTextSprite(Mathf.Min(player1Kills+player2Kills, main.game.killsNeeded).ToString("00")+"/"+main.game.killsNeeded.ToString("00"), killComplete ? 1 : 0, null, true), (int)trophyX + 11, (int)headline.y + 34, content.transform, "Menu", 40 + orderOffset, 1.0f, 1.0f, true);
		trophies[2] = new SpriteObject(main, "SurvivalTrophy", mainMenu.hudSprites[killsSurvivalComplete ? 164 : 161], trophyX + 53, (int)headline.y + 31, content.transform, "Menu", 40 + orderOffset, 1.0f, 1.0f, true);
		trophies[3] = new SpriteObject(main, "SurvivalCounter", gfx.GetSmallTextSprite(deaths.ToString(), killsSurvivalComplete ? 1 : 7, null, true), trophyX + 53 + 14, (int)headline.y + 34, content.transform, "Menu", 40 + orderOffset, 1.0f, 1.0f, true);
		trophies[4] = new SpriteObject(main, "StashTrophy", mainMenu.hudSprites[stashComplete ? 165 : 162], trophyX + 53 + 41, (int)headline.y + 31, content.transform, "Menu", 40 + orderOffset, 1.0f, 1.0f, true);
		trophies[5] = new SpriteObject(main, "StashCounter", gfx.GetSmallTextSprite(stashes+"/3", stashComplete ? 1 : 0, null, true), trophyX + 53 + 53, (int)headline.y + 34, content.transform, "Menu", 40 + orderOffset, 1.0f, 1.0f, true);
			
		// Both effects and music are muted while paused. Kill turns only music back on.
		main.snd.SetMuteEffects(true);
		main.snd.SetMuteMusic(true);
		
		controller = 0;

		// A skip button that is enabled is disabled while the menu is open. The
		// activateSkipOnResume flag records that it should come back when the game resumes.
		if(main.game != null && main.game.hud.skipButton.GetEnabled())
		{
			main.game.hud.skipButton.Disable();
			mainMenu.activateSkipOnResume = true;
			main.mainMenu.selectorSkull.SetActive(true);
		}

	}
	
	public override void Update(bool inUpdateControls)
	{
		// time counts updates since the menu opened. It is raised before base.Update so that
		// ClickBack can ignore a back press on the first update.
		time++;
		
		base.Update(inUpdateControls);
	}
	
	public override void SetVisible(bool inVisible)
	{
		for(int i = 0; i < trophies.Length; i++)
			trophies[i].SetVisible(inVisible);
		
		base.SetVisible(inVisible);
	}
	
	public override bool ClickStart(int player, int button)
	{
		// Only button 0 selects an entry, and input denied for this player is ignored.
		if(InputDenied(player) || button != 0)
			return false;
		
		if(selection == resume)
		{
			Resume();
			return true;
		}
		else if(selection == changeChar)
		{
			mainMenu.DisplayQuestion("ChangeCharacter",
			                         main.gameText.GetString("changeCharacterQuestion"),
			                         new string[] { main.gameText.GetString("levelWillRestart") },
			                         1);
			return true;
		}
		else if(selection == changePlayer)
		{
			// Returning true here consumes the click even though the entry is locked.
			if(lockChangePlayer)
				return true;
			if(main.gameData.players == 2)
				mainMenu.QuestionLeave(false);
			else
				mainMenu.QuestionJoin();
			return true;
		}
		else if(selection == option)
		{
			mainMenu.AddSubMenu(new SubOptionMenu(), true);
			return true;
		}
		else if(selection == restart)
		{
			mainMenu.DisplayQuestion("RestartLevel",
			                         main.gameText.GetString("restartLevelMessage"),
			                         null, 1);
			return true;
		}
		else if (selection == devMenu)
		{
			mainMenu.AddSubMenu(new DebugMenu(), true);
			return true;
		}
		else if(selection == cheatMenu)
		{
			mainMenu.AddSubMenu(new CheatMenu(), true);
			return true;
		}
		else if(selection == quit)
		{
			mainMenu.AddSubMenu(new AbandonGameMenu(), true);
			return true;
		}
		
		return false;
	}
	
	public override bool ClickBack(int player)
	{
		if(InputDenied(player) || time == 1)
			return false;
		
		Resume();
		return true;
	}
	
	public override void AnswerQuestion(string inCallback, bool inAnswer)
	{
		// A "no" answer does nothing, whichever question was asked.
		if(!inAnswer)
			return;
		
		if(inCallback == "ChangeCharacter")
		{
			// The map status is set to "level" and the level-complete step runs before the
			// character chooser opens, with menuId passed so it can return here.
			main.gameData.SetMapStatus("level");
			if(main.game != null) main.game.ContinueLevelComplete(true);
			
			mainMenu.StartChoosePlayerMenu(menuId);
		}
		
		if(inCallback == "RestartLevel")
		{
			RestartLevel();
		}
	}
	
	public void RestartLevel()
	{
		main.GetBlackbars().HideBars();
		
		Main _main = main;
		// The skip flag set in Init is cleared before Resume, so restarting does not bring the
		// skip button back.
		mainMenu.activateSkipOnResume = false;
		Resume();
		
		// The work after Resume runs through the local copy of main.
		_main.snd.StopWeaponLoops();
		
		_main.game.ClickRestartLevel();
	}
	
	public override void Kill()
	{
		main.snd.SetMuteMusic(false);
		
		// The null check and the reset to null let Kill run a second time without touching the
		// sprites again.
		if(trophies != null)
		{
			for(int i = 0; i < trophies.Length; i++)
				trophies[i].Kill();
			
			trophies = null;
		}
		
		base.Kill();
	}
}
