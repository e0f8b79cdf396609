using UnityEngine;

// The bounty of level 3-2 ("suki the sniper", GameValues "Tbird"): the plain fight of Enemy2 at the
// end of the level, with an m82.
public class EnemyTbird : Enemy2
{
	public EnemyTbird(Main inMain)
	{
		SetBounty(inMain, 3, 2, 3860, 448, "EnemyTbird", "m82");
	}
}
