using UnityEngine;

// The bounty of level 4-3 ("grandmaster yuudai", GameValues "Yuudai"): the plain fight of Enemy2 at the
// end of the level, throwing shuriken.
public class EnemyYuudai : Enemy2
{
	public EnemyYuudai(Main inMain)
	{
		SetBounty(inMain, 4, 3, 5140, 432, "EnemyYuudai", "shuriken");
	}
}
