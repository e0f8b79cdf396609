using UnityEngine;

// 3-3 and 3-4: the desert far behind the road, at a sixth of the camera's speed. inHills: the
// frame with the hills (3-3), else the flat horizon (3-4).
public class Background3_2 : BackgroundLayer
{
	public Background3_2(Main inMain, bool inHills) : base(inMain, "Background3_2", inHills ? 0 : 1, 0.16f, 0, -230, true)
	{
	}
}
