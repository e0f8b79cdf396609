using UnityEngine;

// The name of a bounty on the screen: StartMessage fades it in during the boss intro (FrameEvent
// each step), StartMessageInstant shows it at once (a restart at the boss). SetBossPos(true) puts it
// in the middle of the screen for the cutscene, false above the boss bar for the fight.
public class BountyName
{
	private const int FadeFrames = 30;

	private Gfx gfx;
	private GameObject text;
	private SpriteRenderer textR;
	private int width;
	private int time;

	// inX, inY (the place over the boss) are not used: the name stands on the screen.
	public BountyName(Main inMain, string inName, int inX, int inY)
	{
		gfx = inMain.gfx;
		int[] tSize = gfx.GetTextSize(inName);
		width = tSize[0];
		text = inMain.game.hud.MakeHud("bountyname", 0, 0, "BountyName");
		textR = text.GetComponent<SpriteRenderer>();
		textR.sprite = gfx.GetTextSprite(inName, 0, tSize);
		text.SetActive(false);
		SetBossPos(true);
	}

	public void StartMessage()
	{
		time = 0;
		text.SetActive(true);
		gfx.SetAlpha(textR, 0f);
	}

	public void StartMessageInstant()
	{
		time = FadeFrames;
		text.SetActive(true);
		gfx.SetAlpha(textR, 1f);
	}

	public void FrameEvent()
	{
		if (text == null || time >= FadeFrames)
		{
			return;
		}
		time++;
		gfx.SetAlpha(textR, (float)time / FadeFrames);
	}

	public void SetBossPos(bool inVal)
	{
		if (text == null)
		{
			return;
		}
		int tX = gfx.screenWidth / 2 - width * gfx.myRes / 2;
		int tY = inVal ? gfx.screenHeight / 2 + 40 * gfx.myRes : gfx.screenHeight - 26 * gfx.myRes;
		text.transform.localPosition = new Vector3(tX, -tY, 0f);
	}

	public void Kill()
	{
		if (text != null)
		{
			Object.Destroy(text);
			text = null;
		}
	}
}
