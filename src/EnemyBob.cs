using UnityEngine;

// The bounty of level 1-3 ("bad boy bob", GameValues "Bob"): the plain fight of Enemy2 at the end of
// the level, with a shotgun.
public class EnemyBob : Enemy2
{
	public EnemyBob(Main inMain)
	{
		SetBounty(inMain, 1, 3, 4500, 592, "EnemyBob", "shotgun_1");
	}
}
