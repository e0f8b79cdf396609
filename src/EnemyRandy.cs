using UnityEngine;

// The bounty of level 2-1 ("tnt randy", GameValues "Randy"): the plain fight of Enemy2 at the end of
// the level, with a grenade launcher.
public class EnemyRandy : Enemy2
{
	public EnemyRandy(Main inMain)
	{
		SetBounty(inMain, 2, 1, 5460, 416, "EnemyRandy", "grenadelauncher");
	}
}
