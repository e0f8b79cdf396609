using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAngel : GeneralObject
{
	public EnemyAngel(Main inMain)
	{
		throw new NotImplementedException();
	}
}
