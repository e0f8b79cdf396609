using UnityEngine;

// 2-3 and 2-4: the pipes and walls behind the sewers and tunnels, at half the camera's speed.
public class Background2_2 : BackgroundLayer
{
	public Background2_2(Main inMain) : base(inMain, "Background2_2", 0, 0.5f, 0, -200, true)
	{
	}
}
