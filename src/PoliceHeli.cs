/*
 * Sways a helicopter sprite around its fixed spawn point and cycles its frames; activation only
 * shows or hides that sprite.
 */
using UnityEngine;

// The police helicopter over level 4-2 (Tyler's level): it hovers about its place, its rotor turning.
public class PoliceHeli : GeneralObject
{
	private Sprite[] frames;
	private SpriteObject heli;
	private int time;

	public PoliceHeli(Main inMain, int inX, int inY)
	{
		SetGeneralVars(inMain, inX, inY);
		frames = gfx.GetLevelGfx("Enemies/PoliceHeli");
		heli = new SpriteObject(main, "PoliceHeli", (frames.Length > 0) ? frames[0] : null, inX, inY, gfx.levelSprite.transform, "Enemies1", 0);
		SetMargins(120, 120);
	}

	public override void DoFrameEvent()
	{
		time++;
		// The spawn point stays put: the sprite swings up to 30 pixels sideways and bobs up to 6
		// vertically, at different rates.
		heli.SetPos(x + Mathf.Sin(time * 0.02f) * 30f, y + Mathf.Sin(time * 0.05f) * 6f);
		// Advances one frame every third step, e.g. time 6 gives frame 2; one frame or none leaves
		// the sprite as set.
		if (frames.Length > 1 && time % 3 == 0)
		{
			heli.SetSprite(frames[time / 3 % frames.Length]);
		}
	}

	public override void ActivateObject()
	{
		heli.SetActive(true);
	}

	public override void InactivateObject()
	{
		heli.SetActive(false);
	}

	public override void Kill()
	{
		base.Kill();
		heli.Kill();
	}
}
