using UnityEngine;

// Rain splashing on the ground at inY from inX1 to inX2: a splash at a random spot of the stretch
// every few steps while it is near the screen.
public class RainGround : GeneralObject
{
	private int x2;
	private int time;
	private Sprite[] splash;

	public RainGround(Main inMain, int inX1, int inX2, int inY)
	{
		SetGeneralVars(inMain, inX1, inY);
		x2 = inX2;
		SetTrigger((inX1 + inX2) / 2, inY);
		SetMargins((inX2 - inX1) / 2, 0);
		splash = gfx.GetEffectFrames(new int[] { 188, 189, 190, 191 });
	}

	public override void DoFrameEvent()
	{
		// Wider stretches splash more often.
		time++;
		if (time % Mathf.Max(1, 8 - (x2 - (int)x) / 64) == 0)
		{
			game.effects.AddEffect(splash, 3, x + Random.value * (x2 - x), y - 4f, 0f, 0f, 1, null, "Effects");
		}
	}
}
