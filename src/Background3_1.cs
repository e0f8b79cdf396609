using UnityEngine;

// 3-1 and 3-2: the hills far behind the highway, at a fifth of the camera's speed.
public class Background3_1 : BackgroundLayer
{
	public Background3_1(Main inMain) : base(inMain, "Background3_1", 0, 0.2f, 0, -240, true)
	{
	}
}
