using UnityEngine;

// The intro in front of the title: the intro poster is shown from black, held, and faded to
// black again before the title. Any key cuts it short.
public class Intro : MenuPage
{
	private const int HoldEnd = 240;
	private const int FadeEnd = 280;
	private GameObject poster;

	public override void Init(Main inMain)
	{
		menuId = "Intro";
		requestController = false;
		base.Init(inMain);

		poster = gfx.MakeMenuObject("IntroPoster", "Menu/Intro", gfx.screenWidth / 2, gfx.screenHeight / 2, main.go.transform, "Menu", -1);
		main.GetFade().InstantFadeIn();
		main.GetFade().FadeOut(null, 60);
		time = 0;
	}

	public override void Update(bool inUpdateControls)
	{
		time++;
		if (time == HoldEnd)
		{
			main.GetFade().FadeIn(null, FadeEnd - HoldEnd);
		}
		else if (time >= FadeEnd)
		{
			mainMenu.StartLogoMenu(false);
		}
	}

	// Keys are ignored for half a second, so the key that skipped the last video does not skip this too.
	public override bool ClickAnykey()
	{
		if (status != "show" || time < 30 || time >= HoldEnd)
		{
			return false;
		}
		time = HoldEnd - 1;
		return true;
	}

	public override void Kill()
	{
		GameObject.Destroy(poster);
		poster = null;
		base.Kill();
	}
}
