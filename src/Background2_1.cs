using UnityEngine;

// 2-1, 2-2 and 2-5: the city over the subway lines, at three tenths of the camera's speed.
public class Background2_1 : BackgroundLayer
{
	public Background2_1(Main inMain) : base(inMain, "Background2_1", 0, 0.3f, 0, -230, true)
	{
	}
}
