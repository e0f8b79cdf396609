using UnityEngine;

// 3-1, fresh start: the camera runs along the road ahead, then the player's line on the
// Heatseekers.
public class HeatseekersIntro : AreaIntro
{
	public HeatseekersIntro(Main inMain) : base(inMain, 480, "IntroHeatseekers")
	{
	}
}
