using UnityEngine;

/// <summary>
/// Game settings: subtitles (gameText.subtitles) and gore (gfx.gore: 0 no blood, 1 blood, 2 blood
/// and flying gore). Left/right change a row, confirm steps it round; the values are also written
/// to the preferences "Subtitles" and "Gore".
/// </summary>
public class GameOptionsMenu : MenuPage
{
	private static readonly string[] goreKeys = { "off", "goreSome", "goreFull" };

	public override void Init(Main inMain)
	{
		menuId = "GameOptionsMenu";
		headlineString = inMain.gameText.GetString("gameOptions");
		outlineEnabled = true;
		selectionStrings = new string[3];
		selectionStrings[0] = SubtitlesLabel(inMain);
		selectionStrings[1] = GoreLabel(inMain);
		selectionStrings[2] = inMain.gameText.GetString("back");
		base.Init(inMain);
	}

	private static string SubtitlesLabel(Main inMain)
	{
		return inMain.gameText.GetString("subtitles") + ": " + inMain.gameText.GetString(inMain.gameText.subtitles ? "on" : "off");
	}

	private static string GoreLabel(Main inMain)
	{
		return inMain.gameText.GetString("gore") + ": " + inMain.gameText.GetString(goreKeys[Mathf.Clamp(inMain.gfx.gore, 0, 2)]);
	}

	//inStep -1/1 moves the gore level within 0-2, 0 steps it round; subtitles flip either way.
	private bool Change(int inPlayer, int inStep)
	{
		if (InputDenied(inPlayer) || selection > 1)
		{
			return false;
		}
		if (selection == 0)
		{
			main.gameText.subtitles = !main.gameText.subtitles;
			preferences.SetInt("Subtitles", main.gameText.subtitles ? 1 : 0);
			selectionStrings[0] = SubtitlesLabel(main);
		}
		else
		{
			int tGore = inStep == 0 ? (gfx.gore + 1) % 3 : Mathf.Clamp(gfx.gore + inStep, 0, 2);
			if (tGore == gfx.gore)
			{
				return false;
			}
			gfx.gore = tGore;
			preferences.SetInt("Gore", tGore);
			selectionStrings[1] = GoreLabel(main);
		}
		UpdateSelection(selection);
		snd.PlayMenuSound(mainMenu.selectSound);
		return true;
	}

	public override bool ClickLeft(int player)
	{
		return Change(player, -1);
	}

	public override bool ClickRight(int player)
	{
		return Change(player, 1);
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
		return Change(player, 0);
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
