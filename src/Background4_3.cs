using UnityEngine;

// 4-3: the towers around the museum, at three tenths of the camera's speed.
public class Background4_3 : BackgroundLayer
{
	public Background4_3(Main inMain) : base(inMain, "Background4_3", 0, 0.3f, 0, -220, true)
	{
	}
}
