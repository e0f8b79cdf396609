/*
 * Lets a player switch three cheat flags in gameData on and off from a menu with one labelled row
 * per cheat plus a back row. Init builds each row's label from the flag's current state.
 * ClickStart flips the selected flag, calls CheckCheatEnabled, then rebuilds only that row's label
 * so its on/off text matches.
 */
using UnityEngine;

/// <summary>
/// The cheats a completed slot allows (gameData.CheatAllowed): god mode, unlimited ammo and a
/// hidden HUD. Confirm switches a row; the last row goes back.
/// </summary>
public class CheatMenu : MenuPage
{
	private static readonly string[] cheatKeys = { "godMode", "unlimitedAmmo", "hideHud" };

	public override void Init(Main inMain)
	{
		menuId = "CheatMenu";
		headlineString = inMain.gameText.GetString("cheatMenu");
		outlineEnabled = true;
		selectionStrings = new string[cheatKeys.Length + 1];
		for (int i = 0; i < cheatKeys.Length; i++)
		{
			selectionStrings[i] = Label(inMain, i);
		}
		selectionStrings[cheatKeys.Length] = inMain.gameText.GetString("back");
		base.Init(inMain);
	}

	private static bool IsOn(Main inMain, int inCheat)
	{
		GameData tData = inMain.gameData;
		// Index 0 is god mode, 1 is unlimited ammo, and any other index is the hidden HUD, so this
		// order must match cheatKeys.
		return inCheat == 0 ? tData.godMode : inCheat == 1 ? tData.unlimitedAmmo : tData.HideHud;
	}

	private static string Label(Main inMain, int inCheat)
	{
		return inMain.gameText.GetString(cheatKeys[inCheat]) + ": " + inMain.gameText.GetString(IsOn(inMain, inCheat) ? "on" : "off");
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		// The back row sits at index cheatKeys.Length, one past the last cheat.
		if (selection == cheatKeys.Length)
		{
			return ClickBack(player);
		}
		GameData tData = main.gameData;
		bool tOn = !IsOn(main, selection);
		switch (selection)
		{
		case 0:
			tData.godMode = tOn;
			break;
		case 1:
			tData.unlimitedAmmo = tOn;
			break;
		default:
			tData.HideHud = tOn;
			break;
		}
		tData.CheckCheatEnabled();
		// The label is rebuilt after the switch and CheckCheatEnabled, and it reads the flag back
		// through IsOn.
		selectionStrings[selection] = Label(main, selection);
		UpdateSelection(selection);
		snd.PlayMenuSound(mainMenu.startSound);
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
