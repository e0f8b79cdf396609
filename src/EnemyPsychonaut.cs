using UnityEngine;

// The bounty of level 1-4 ("psychonaught", GameValues "Psychonaut"): the plain fight of Enemy2 at the
// end of the level (Game.CheatToBounty goes to 3416), with an m16.
public class EnemyPsychonaut : Enemy2
{
	public EnemyPsychonaut(Main inMain)
	{
		SetBounty(inMain, 1, 4, 3690, 432, "EnemyPsychonaut", "m16");
	}
}
