using UnityEngine;

// 4-1, fresh start: the camera runs along the rainy street ahead, then the player's line on the
// No. 1 Suspects.
public class No1Intro : AreaIntro
{
	public No1Intro(Main inMain) : base(inMain, 480, "IntroNo1Suspects")
	{
	}
}
