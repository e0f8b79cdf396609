using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDean : GeneralObject
{
	public EnemyDean(Main inMain)
	{
		throw new NotImplementedException();
	}
}
