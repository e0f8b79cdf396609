/*
 * Init reads the current CRT preference and full-screen state into three row labels, the last
 * being back. Left, right and confirm on rows 0 and 1 all go to Flip, which toggles that setting,
 * rewrites only that row's label, refreshes the rows and plays the select sound. Confirm on the
 * back row and the back button both call Resume.
 */
using UnityEngine;

/// <summary>
/// Display settings: the CRT post-effect (preference "CRT", switched through Preferences) and full
/// screen (the engine's own setting). Left/right or confirm flips a row.
/// </summary>
public class VideoOptionsMenu : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "VideoOptionsMenu";
		headlineString = inMain.gameText.GetString("graphicOptions");
		outlineEnabled = true;
		selectionStrings = new string[3];
		selectionStrings[0] = Label(inMain, "crtEffect", inMain.preferences.GetInt("CRT") == 1);
		selectionStrings[1] = Label(inMain, "fullscreen", Screen.fullScreen);
		selectionStrings[2] = inMain.gameText.GetString("back");
		base.Init(inMain);
	}

	/// <summary>
	/// Builds the key's text, then ": ", then the text for on or off, for example the crtEffect
	/// text followed by the on text.
	/// </summary>
	private static string Label(Main inMain, string inKey, bool inOn)
	{
		return inMain.gameText.GetString(inKey) + ": " + inMain.gameText.GetString(inOn ? "on" : "off");
	}

	private bool Flip(int inPlayer)
	{
		// Rows above 1 are the back row, so left or right there does nothing and returns false, as
		// does denied input.
		if (InputDenied(inPlayer) || selection > 1)
		{
			return false;
		}
		if (selection == 0)
		{
			bool tOn = preferences.GetInt("CRT") != 1;
			preferences.SetInt("CRT", tOn ? 1 : 0);
			if (tOn)
			{
				preferences.ReActivateCRTifEnabled();
			}
			else
			{
				preferences.InactivateCRTifEnabled();
			}
			selectionStrings[0] = Label(main, "crtEffect", tOn);
		}
		else
		{
			Screen.fullScreen = !Screen.fullScreen;
			selectionStrings[1] = Label(main, "fullscreen", Screen.fullScreen);
		}
		UpdateSelection(selection);
		snd.PlayMenuSound(mainMenu.selectSound);
		return true;
	}

	public override bool ClickLeft(int player)
	{
		return Flip(player);
	}

	public override bool ClickRight(int player)
	{
		return Flip(player);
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
		return Flip(player);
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
