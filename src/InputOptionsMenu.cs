/*
 * Fills the rows before the base Init, then turns a start press into either leaving the page or
 * opening the gamepad page of the chosen player.
 */
using UnityEngine;

/// <summary>
/// Controller settings hub: the gamepad page of player 1 or 2 (buttons, vibration, assigning a pad).
/// </summary>
public class InputOptionsMenu : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "InputOptionsMenu";
		headlineString = inMain.gameText.GetString("controllerSettings");
		outlineEnabled = true;
		// Back must stay the last row, since ClickStart tells it apart by its index.
		selectionStrings = new string[3];
		for (int i = 0; i < 2; i++)
		{
			selectionStrings[i] = inMain.gameText.GetString("player") + " " + (i + 1) + " " + inMain.gameText.GetString("gamepad");
		}
		selectionStrings[2] = inMain.gameText.GetString("back");
		base.Init(inMain);
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		if (selection == selectionStrings.Length - 1)
		{
			Resume();
			return true;
		}
		// Row 0 or 1 becomes player number 1 or 2.
		mainMenu.AddSubMenu(new GamePadMenu(selection + 1), true);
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
