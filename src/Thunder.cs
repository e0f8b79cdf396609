using UnityEngine;

// Lightning over a stormy level: every four to ten seconds the screen flashes white and fades back
// over twelve steps, with a thunderclap. EventCall "thunderstop" (the sisters' fight in 4-1) ends
// it.
public class Thunder : PlayObject
{
	private const int FlashTime = 12;
	private Gfx gfx;
	private GameObject flash;
	private SpriteRenderer flashR;
	private int wait;
	private int time;

	public Thunder(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
		flash = gfx.MakeGameObject("Thunder", null, 0, 0, main.go.transform, "Effects", 900);
		flashR = flash.GetComponent<SpriteRenderer>();
		flashR.sprite = gfx.whiteSprite;
		gfx.SetScale(flash, gfx.screenWidth, gfx.screenHeight);
		flash.SetActive(false);
		wait = Random.Range(240, 600);
	}

	public override bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		if (wait > 0)
		{
			wait--;
			if (wait == 0)
			{
				time = FlashTime;
				flash.SetActive(true);
				main.snd.PlayGameSound("Thunder");
			}
			return true;
		}
		time--;
		gfx.SetAlpha(flashR, 0.7f * time / FlashTime);
		if (time == 0)
		{
			flash.SetActive(false);
			wait = Random.Range(240, 600);
		}
		return true;
	}

	public override bool EventCall(string inVer, params float[] inVal)
	{
		if (inVer == "thunderstop")
		{
			Kill();
			return true;
		}
		return false;
	}

	public override void Kill()
	{
		isOK = false;
		if (flash != null)
		{
			Object.Destroy(flash);
			flash = null;
		}
	}
}
