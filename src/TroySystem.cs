using UnityEngine;

// The boss part of level 1-5 (1-5a): the fight with "troy lawman" (GameValues "TroyLawman"), the plain
// fight of Enemy2 in the arena, with a revolver.
public class TroySystem : Enemy2
{
	public TroySystem(Main inMain)
	{
		SetBounty(inMain, 1, 5, 700, 416, "EnemyTroyLawman", "revolver");
	}
}
