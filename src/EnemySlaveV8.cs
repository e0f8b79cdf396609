using UnityEngine;

// The bounty of level 3-3 ("the overseer"; GameValues has no SlaveV8, it takes "TheCenturion"): the
// plain fight of Enemy2 on the ground below inX, inY with a kg9, inRate steps between bursts.
public class EnemySlaveV8 : Enemy2
{
	public EnemySlaveV8(Main inMain, int inX, int inY, int inRate)
	{
		SetBounty(inMain, 3, 3, inX, inY, "EnemySlaveV8", "kg9", "TheCenturion");
		fireRate = inRate;
	}
}
