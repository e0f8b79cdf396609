using UnityEngine;

// 1-2, 1-3 and 1-4: the rooftops of the suburbs, at three tenths of the camera's speed.
public class Background1_2 : BackgroundLayer
{
	public Background1_2(Main inMain) : base(inMain, "Background1_2", 0, 0.3f, 0, -220, true)
	{
	}
}
