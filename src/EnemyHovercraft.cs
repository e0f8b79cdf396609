using UnityEngine;

// The hovercraft of level 4-1 (no GameValues entry of its own: it takes the firehawk's, "21"): it
// floats on the water surface inSurfaceY (or at inY when that is lower) and fires its m16 as a
// standard enemy does.
public class EnemyHovercraft : EnemyStand
{
	public EnemyHovercraft(Main inMain, int inX, int inY, int inSurfaceY)
		: base(inMain, inX, Mathf.Max(inY, inSurfaceY), "EnemyHovercraft", "21", -1, "m16", 40)
	{
		SetHitSize(30, 30, 30, 0, true);
	}
}
