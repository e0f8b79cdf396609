using UnityEngine;

// The bounty of level 4-2 ("marlo the mutant", GameValues "Tyler"; PoliceHeli hovers in his level): the
// plain fight of Enemy2 at the end of the level, with an automag.
public class EnemyTyler : Enemy2
{
	public EnemyTyler(Main inMain)
	{
		SetBounty(inMain, 4, 2, 7860, 432, "EnemyTyler", "automag");
	}
}
