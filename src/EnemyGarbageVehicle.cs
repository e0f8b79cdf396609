using UnityEngine;

// The garbage truck in the sewers of level 2-3 (no GameValues entry of its own: it takes the tank's,
// "32"): it stands in the way and fires its m2 as a standard enemy does.
public class EnemyGarbageVehicle : EnemyStand
{
	public EnemyGarbageVehicle(Main inMain)
		: base(inMain, 4600, 448, "EnemyGarbageVehicle", "32", -1, "m2", 50)
	{
		SetHitSize(40, 40, 48, 0, true);
	}
}
