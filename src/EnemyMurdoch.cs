using UnityEngine;

// The bounty of level 2-3 ("shell-shock murdoch", GameValues "Murdoch"): the plain fight of Enemy2 on
// the ground below inX, inY, with an m60.
public class EnemyMurdoch : Enemy2
{
	public EnemyMurdoch(Main inMain, int inX, int inY)
	{
		SetBounty(inMain, 2, 3, inX, inY, "EnemyMurdoch", "m60");
	}
}
