using UnityEngine;

// 4-1, 4-4 and 6-1: a swarm of drones far off over the city, drifting left at two fifths of the
// camera's speed, in front of the city strip.
public class Background4_Drones : BackgroundLayer
{
	public Background4_Drones(Main inMain) : base(inMain, "Background4_Drones", 0, 0.4f, 0, -200, true, 11)
	{
		speedX = -0.5f;
	}
}
