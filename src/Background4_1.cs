using UnityEngine;

// 4-1 and 6-1: the night city in the rain, at a quarter of the camera's speed.
public class Background4_1 : BackgroundLayer
{
	public Background4_1(Main inMain) : base(inMain, "Background4_1", 0, 0.25f, 0, -240, true)
	{
	}
}
