using UnityEngine;

// 2-1, fresh start: the camera runs along the platform ahead, then the player's line on the
// Misconducts.
public class MisconductsIntro : AreaIntro
{
	public MisconductsIntro(Main inMain) : base(inMain, 480, "IntroMisconducts")
	{
	}
}
