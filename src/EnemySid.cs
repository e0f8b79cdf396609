using UnityEngine;

// The bounty of level 1-2 ("sid handsome", GameValues "Sid"): the plain fight of Enemy2 at the end of
// the level, with a revolver.
public class EnemySid : Enemy2
{
	public EnemySid(Main inMain)
	{
		SetBounty(inMain, 1, 2, 6100, 336, "EnemySid", "revolver");
	}
}
