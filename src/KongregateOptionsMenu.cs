using UnityEngine;

/// <summary>
/// Stand-in: the account page of a web game portal, a sign-in service that is not rebuilt here.
/// A plain page with only "back". Nothing opens it (OptionMenu's case 8 lies past its rows).
/// </summary>
public class KongregateOptionsMenu : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "KongregateOptionsMenu";
		headlineString = inMain.gameText.GetString("options");
		outlineEnabled = true;
		selectionStrings = new string[] { inMain.gameText.GetString("back") };
		base.Init(inMain);
	}

	public override bool ClickStart(int player, int button)
	{
		if (InputDenied(player) || button != 0)
		{
			return false;
		}
		Resume();
		return true;
	}

	public override bool ClickBack(int player)
	{
		return ClickStart(player, 0);
	}
}
