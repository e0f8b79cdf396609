using UnityEngine;

public class OptionMenu : MenuPage
{
	// inOverlay draws the page in its outline frame, over the background or the page beneath.
	public OptionMenu(bool inOverlay)
	{
		this.outlineEnabled = inOverlay;
	}

	public override void Init(Main inMain)
	{
		this.menuId = "OptionMenu";
		this.headlineString = inMain.gameText.GetString("options");
		this.subheading = new string[]
		{
			inMain.gameText.GetString("chooseand")
		};
		this.menuWidth = 2;
		this.menuSeperationWidth = 130;
		this.menuSubSeperation = 16;
		this.menuSelectionSeperation = -10;
		this.actions = new string[8];
		this.actions[0] = inMain.gameText.GetString("back");
		this.actions[1] = inMain.gameText.GetString("gameOptions");
		this.actions[2] = inMain.gameText.GetString("soundOptions");
		this.actions[3] = inMain.gameText.GetString("graphicOptions");
		this.actions[4] = inMain.gameText.GetString("GD8setting5");
		this.actions[5] = inMain.gameText.GetString("keyboardSettings");
		this.actions[6] = inMain.gameText.GetString("keyboardSettingsp2");
		this.actions[7] = inMain.gameText.GetString("controllerSettings");
		base.Init(inMain);
		// The saved choice is clamped because it may come from a list of a different length, and
		// the list is redrawn on it.
		this.SetSelection(Stats.GetInt("OptionSelection"));
		// Pushes the last-input time forward, delaying input right after the page opens.
		inMain.lastInputTime += 0.25f;
	}

	public override bool ClickStart(int player, int button)
	{
		if (base.InputDenied(player) || button != 0)
		{
			return false;
		}
		// Stored before opening a sub-page so returning restores the cursor.
		Stats.SetInt("OptionSelection", this.selection);
		switch (this.selection)
		{
		case 0:
			return this.ClickBack(player);
		case 1:
			this.mainMenu.AddSubMenu(new GameOptionsMenu(), true);
			return true;
		case 2:
			this.mainMenu.AddSubMenu(new SoundOptionsMenu(), true);
			return true;
		case 3:
			this.mainMenu.AddSubMenu(new VideoOptionsMenu(), true);
			return true;
		case 4:
			this.mainMenu.AddSubMenu(new LanguageMenu(), true);
			return true;
		case 5:
			this.mainMenu.AddSubMenu(new HotkeysMenu(1, 0), true);
			return true;
		case 6:
			this.mainMenu.AddSubMenu(new HotkeysMenu(2, 0), true);
			return true;
		case 7:
			this.mainMenu.AddSubMenu(new InputOptionsMenu(), true);
			return true;
		// Unreachable with the eight actions set up in Init, as the selection never exceeds 7.
		case 8:
			this.mainMenu.AddSubMenu(new KongregateOptionsMenu(), true);
			return true;
		default:
			return true;
		}
	}

	public override bool ClickBack(int player)
	{
		if (base.InputDenied(player))
		{
			return false;
		}
		// As the root page there is no page beneath to resume (SubOptionMenu closes its overlay).
		this.mainMenu.StartStartMenu();
		return true;
	}
}
