/*
 * Rolls the credits text up the screen one pixel a step, starting below the bottom edge; Update
 * counts the steps and calls End when the roll has passed, which opens the title menu. Any key or
 * back ends it sooner.
 */
using UnityEngine;

// Rolls the credits up the screen, then goes where the callback says ("LogoMenu": the title).
// Any key or back ends the roll early.
public class Credits : MenuPage
{
	private const int LineHeight = 14;
	private string callback;
	private SpriteObject[] lines;
	private int rollHeight;

	public Credits(string inCallback)
	{
		callback = inCallback;
	}

	public override void Init(Main inMain)
	{
		menuId = "Credits";
		requestController = false;
		base.Init(inMain);

		// The roll is one text, its lines split by '|'.
		string[] tTexts = main.gameText.GetString("creditsRoll").Split('|');
		lines = new SpriteObject[tTexts.Length];
		// Line i starts tBottom plus i times LineHeight down, so the roll begins off the screen
		// and its lines stay in order.
		int tBottom = gfx.screenHeight / (gfx.maxRes * 2);
		for (int i = 0; i < tTexts.Length; i++)
		{
			int[] tSize = gfx.GetSmallTextSize(tTexts[i]);
			lines[i] = new SpriteObject(main, "CreditsLine", gfx.GetSmallTextSprite(tTexts[i], 0, tSize), -tSize[0] / 2, tBottom + i * LineHeight, content.transform, "Menu", orderOffset + 10, 1f, 1f, true);
		}
		// One step per pixel: a tBottom of 120 with 10 lines gives 240 + 140 = 380 steps.
		rollHeight = tBottom * 2 + tTexts.Length * LineHeight;
		main.GetFade().FadeOut(null, 30);
		snd.SetMusicVolume(1f);
		time = 0;
	}

	public override void Update(bool inUpdateControls)
	{
		if (status != "show")
		{
			return;
		}
		time++;
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i].SetPosY(lines[i].y - 1);
		}
		if (time >= rollHeight)
		{
			End();
		}
	}

	public override bool ClickAnykey()
	{
		// For the first 30 steps a press is ignored and returned as unhandled.
		if (status != "show" || time < 30)
		{
			return false;
		}
		End();
		return true;
	}

	public override bool ClickBack(int player)
	{
		return ClickAnykey();
	}

	private void End()
	{
		// Any other callback is only logged, and the title opens either way.
		if (callback != "LogoMenu")
		{
			Debug.LogError("Credits: unknown callback " + callback);
		}
		mainMenu.StartLogoMenu(false);
	}

	public override void Kill()
	{
		if (lines != null)
		{
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i].Kill();
			}
			// Nulling lines makes a second Kill skip the loop.
			lines = null;
		}
		base.Kill();
	}
}
