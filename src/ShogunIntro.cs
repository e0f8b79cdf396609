using UnityEngine;

// 4-5, fresh start: the camera runs ahead toward the Shogun's quarter, then the player's line on
// the Shogun, whose mech waits at the end of the level (4-5a).
public class ShogunIntro : AreaIntro
{
	public ShogunIntro(Main inMain) : base(inMain, 640, "IntroShogun")
	{
	}
}
