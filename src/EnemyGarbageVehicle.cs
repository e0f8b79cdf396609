using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGarbageVehicle : GeneralObject
{
	public EnemyGarbageVehicle(Main inMain)
	{
		throw new NotImplementedException();
	}
}
