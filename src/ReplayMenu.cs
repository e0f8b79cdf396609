/// <summary>
/// A leftover page (MainMenu.StartReplayList): the list of recorded replays. Nothing in the game
/// records one, so it says so; back goes to the title.
/// </summary>
public class ReplayMenu : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "ReplayMenu";
		outlineEnabled = true;
		headlineString = "replays";
		subheading = new string[] { "no replays recorded" };
		selectionStrings = new string[] { inMain.gameText.GetString("back") };
		base.Init(inMain);
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		return ClickBack(player);
	}

	public override bool ClickBack(int player)
	{
		if (InputDenied(player))
		{
			return false;
		}
		main.StartMainMenu();
		return true;
	}
}
