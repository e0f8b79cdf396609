using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyNatasha : GeneralObject
{
	public EnemyNatasha(Main inMain)
	{
		throw new NotImplementedException();
	}
}
