using UnityEngine;

// 1-1 and 1-5: the skyline behind the streets, at a quarter of the camera's speed.
public class Background1_1 : BackgroundLayer
{
	public Background1_1(Main inMain) : base(inMain, "Background1_1", 0, 0.25f, 0, -230, true)
	{
	}
}
