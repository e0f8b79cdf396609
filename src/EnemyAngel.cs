using UnityEngine;

// The bounty of level 1-1 ("sweet angel", GameValues "Angel"): the plain fight of Enemy2 at the end of
// the level, with an uzi.
public class EnemyAngel : Enemy2
{
	public EnemyAngel(Main inMain)
	{
		SetBounty(inMain, 1, 1, 6400, 432, "EnemyAngel", "uzi");
	}
}
