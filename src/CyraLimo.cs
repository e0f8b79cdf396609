using UnityEngine;

// 4-4: Cyra's limousine parked at the foot of her tower, behind the start at three quarters of the
// camera's speed.
public class CyraLimo : BackgroundLayer
{
	public CyraLimo(Main inMain) : base(inMain, "CyraLimo", 0, 0.75f, (int)inMain.game.level.startX + 200, -40, false, 12)
	{
	}
}
