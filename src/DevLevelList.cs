using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer's list of levels: every level data file (Resources/Levels), in three columns.
/// StartMenu (the fade callback "DevLevelListStart") opens it over the faded screen; a choice loads
/// that level by name, with Mamba when no character is chosen yet; back goes to the title.
/// </summary>
public class DevLevelList : MenuPage
{
	private Main owner;

	public DevLevelList(Main inMain)
	{
		owner = inMain;
	}

	public void StartMenu()
	{
		MainMenu tMenu = owner.mainMenu;
		tMenu.ClearSession();
		tMenu.StartBackground(0);
		tMenu.active = this;
		Init(owner);
		owner.GetFade().FadeOut(null, 20);
	}

	protected virtual string[] GetLevels()
	{
		List<string> tNames = new List<string>();
		foreach (TextAsset tFile in Resources.LoadAll<TextAsset>("Levels"))
		{
			tNames.Add(tFile.name);
		}
		tNames.Sort(StringComparer.Ordinal);
		return tNames.ToArray();
	}

	public override void Init(Main inMain)
	{
		menuId = "DevLevelList";
		headlineString = inMain.gameText.GetString("levelSelect");
		menuWidth = 3;
		menuSeperationWidth = 150;
		selectionStrings = GetLevels();
		base.Init(inMain);
	}

	public override bool ClickStart(int player, int button = 0)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		if (main.gameData.player1Character == Character.None)
		{
			main.gameData.player1Character = Character.Mamba;
		}
		mainMenu.StartLoadLevel(selectionStrings[selection]);
		return true;
	}

	public override bool ClickBack(int player)
	{
		if (InputDenied(player))
		{
			return false;
		}
		mainMenu.StartLogoMenu(false);
		return true;
	}
}
