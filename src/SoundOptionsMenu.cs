using UnityEngine;

/// <summary>
/// Music and effects volume, 0-10 each, changed with left/right. Snd applies a change at once and
/// keeps it in the preferences "MusicVolume" and "EffectsVolume".
/// </summary>
public class SoundOptionsMenu : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "SoundOptionsMenu";
		headlineString = inMain.gameText.GetString("soundOptions");
		outlineEnabled = true;
		selectionStrings = new string[3];
		selectionStrings[0] = Label(inMain, "musicVolume", inMain.snd.GetMusicSetting());
		selectionStrings[1] = Label(inMain, "effectsVolume", inMain.snd.GetEffectsSetting());
		selectionStrings[2] = inMain.gameText.GetString("back");
		base.Init(inMain);
	}

	//"music volume: 70%", or "off" at 0
	private static string Label(Main inMain, string inKey, int inValue)
	{
		return inMain.gameText.GetString(inKey) + ": " + (inValue == 0 ? inMain.gameText.GetString("off") : inValue * 10 + "%");
	}

	private bool Change(int inPlayer, int inStep)
	{
		if (InputDenied(inPlayer) || selection > 1)
		{
			return false;
		}
		if (selection == 0)
		{
			snd.SetMusicSetting(snd.GetMusicSetting() + inStep);
			selectionStrings[0] = Label(main, "musicVolume", snd.GetMusicSetting());
		}
		else
		{
			snd.SetEffectsSetting(snd.GetEffectsSetting() + inStep);
			selectionStrings[1] = Label(main, "effectsVolume", snd.GetEffectsSetting());
		}
		UpdateSelection(selection);
		//Played at the new effects volume, so the change is heard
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
		if (InputDenied(player) || button != 0 || selection != selectionStrings.Length - 1)
		{
			return false;
		}
		Resume();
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
