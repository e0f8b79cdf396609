using System.Collections.Generic;
using UnityEngine;

// Rain falling in front of the players inside a rect of the level (a gap in the roofs), one drop
// for each 32 pixels of width times inDensity; a drop starts again at the top when it reaches the
// bottom of the rect or the ground.
public class RainArea : GeneralObject
{
	private Rect area;
	private List<FlyingObject> drops = new List<FlyingObject>();

	public RainArea(Main inMain, Rect inRect, int inDensity)
	{
		SetGeneralVars(inMain, (int)inRect.x, (int)inRect.y);
		area = inRect;
		SetTrigger((int)inRect.center.x, (int)inRect.center.y);
		SetMargins((int)inRect.width / 2, (int)inRect.height / 2);
		int tCount = Mathf.Max(1, (int)inRect.width / 32 * inDensity);
		for (int i = 0; i < tCount; i++)
		{
			FlyingObject tDrop = new FlyingObject(main);
			tDrop.obj.transform.SetParent(gfx.levelSprite.transform, false);
			tDrop.StartRain(gfx.GetEffectFrame(192), area.x + Random.value * area.width, area.y + Random.value * area.height, -0.5f, true);
			tDrop.obj.transform.localScale = Vector3.one;
			tDrop.speedY = 6f + Random.value * 2f;
			tDrop.obj.SetActive(false);
			drops.Add(tDrop);
		}
	}

	public override void ActivateObject()
	{
		foreach (FlyingObject tDrop in drops)
		{
			tDrop.obj.SetActive(true);
		}
	}

	public override void InactivateObject()
	{
		foreach (FlyingObject tDrop in drops)
		{
			tDrop.obj.SetActive(false);
		}
	}

	public override void DoFrameEvent()
	{
		foreach (FlyingObject tDrop in drops)
		{
			tDrop.x += tDrop.speedX;
			tDrop.y += tDrop.speedY;
			if (tDrop.y > area.yMax || game.IsLocGround((int)tDrop.x, (int)tDrop.y))
			{
				tDrop.x = area.x + Random.value * area.width;
				tDrop.y = area.y;
			}
			tDrop.UpdatePos();
		}
	}

	public override void Kill()
	{
		isOK = false;
		foreach (FlyingObject tDrop in drops)
		{
			tDrop.Kill();
		}
		drops.Clear();
	}
}
