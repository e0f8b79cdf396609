using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot
{
	public Shoot(Main inMain)
	{
		throw new NotImplementedException();
	}

	public int GetWeaponHurtPower(int playerNr, int damage, int weaponId, int time)
	{
		throw new NotImplementedException();
	}

	public int GetWeaponKnockBack(int playerNr, int weaponId, int time)
	{
		throw new NotImplementedException();
	}

	public void GoShoot(Player inPlayer)
	{
		throw new NotImplementedException();
	}

	public void InitLevel()
	{
		throw new NotImplementedException();
	}
}
