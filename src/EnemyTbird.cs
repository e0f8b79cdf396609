using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTbird : GeneralObject
{
	public EnemyTbird(Main inMain)
	{
		throw new NotImplementedException();
	}
}
