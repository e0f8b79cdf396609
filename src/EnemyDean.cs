using UnityEngine;

// The bounty of level 3-1 ("dean dandy", GameValues "Dean"): the plain fight of Enemy2 at the end of
// the level, with dual pistols.
public class EnemyDean : Enemy2
{
	public EnemyDean(Main inMain)
	{
		SetBounty(inMain, 3, 1, 5460, 304, "EnemyDean", "dualpistol");
	}
}
