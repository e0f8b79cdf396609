using UnityEngine;

// The bounty of level 2-2 ("nadja drago", GameValues "Natasha"): the plain fight of Enemy2 at the end
// of the level, with an aug.
public class EnemyNatasha : Enemy2
{
	public EnemyNatasha(Main inMain)
	{
		SetBounty(inMain, 2, 2, 6100, 416, "EnemyNatasha", "aug");
	}
}
