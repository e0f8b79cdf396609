using UnityEngine;

// 2-1: the subway entrance the hunters come out of, one picture behind the start at half the
// camera's speed, in front of the city strip.
public class Background2_1intro : BackgroundLayer
{
	public Background2_1intro(Main inMain) : base(inMain, "Background2_1intro", 0, 0.5f, (int)inMain.game.level.startX - 120, -150, false, 11)
	{
	}
}
