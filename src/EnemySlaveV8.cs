using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySlaveV8 : GeneralObject
{
	public EnemySlaveV8(Main inMain, int a1, int a2, int a3)
	{
		throw new NotImplementedException();
	}
}
