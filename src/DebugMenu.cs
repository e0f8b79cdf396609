using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer menu (the "developer menu" row of PauseMenu and MapPauseMenu, which both leave the
/// row out): in a level, jump to the bounty or the next checkpoint, reload the level, open the old
/// game-over page; anywhere, switch the players' auto control, pick a level by name (DevLevelList),
/// open the old replay page, unlock achievements. Developer text, not translated.
/// </summary>
public class DebugMenu : MenuPage
{
	private List<string> rows = new List<string>();

	public override void Init(Main inMain)
	{
		menuId = "DebugMenu";
		outlineEnabled = true;
		headlineString = "developer menu";
		if (inMain.game != null && inMain.game.IsActive())
		{
			rows.AddRange(new[] { "to bounty", "to next checkpoint", "reload level", "game over" });
		}
		rows.AddRange(new[] { "auto control", "level list", "replay list", "achievements", "back" });
		selectionStrings = new string[rows.Count];
		for (int i = 0; i < rows.Count; i++)
		{
			selectionStrings[i] = Label(inMain, rows[i]);
		}
		base.Init(inMain);
	}

	private static string Label(Main inMain, string inRow)
	{
		if (inRow == "auto control")
		{
			return inRow + ": " + inMain.gameText.GetString(inMain.gameData.GetAutoControl() ? "on" : "off");
		}
		return inRow;
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		Main tMain = main;
		switch (rows[selection])
		{
		case "to bounty":
			mainMenu.CompleteResume();
			tMain.game.CheatToBounty();
			break;
		case "to next checkpoint":
			mainMenu.CompleteResume();
			tMain.game.CheatToNextCheckpoint();
			break;
		case "reload level":
			tMain.game.ContinueLevelComplete(true);
			mainMenu.StartReloadLevel();
			break;
		case "auto control":
			tMain.gameData.SetAutoControl(!tMain.gameData.GetAutoControl());
			selectionStrings[selection] = Label(tMain, rows[selection]);
			UpdateSelection(selection);
			break;
		case "level list":
			if (tMain.game != null && tMain.game.IsActive())
			{
				tMain.game.ContinueLevelComplete(true);
			}
			tMain.devLevelList = new DevLevelList(tMain);
			tMain.devLevelList.StartMenu();
			break;
		case "game over":
			mainMenu.StartGameOver();
			break;
		case "replay list":
			mainMenu.StartReplayList();
			break;
		case "achievements":
			mainMenu.AddSubMenu(new AchievementMenu(), true);
			break;
		default:
			return ClickBack(player);
		}
		return true;
	}

	public override bool ClickBack(int player)
	{
		if (InputDenied(player))
		{
			return false;
		}
		Resume();
		return true;
	}
}
