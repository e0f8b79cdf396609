using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyYuudai : GeneralObject
{
	public EnemyYuudai(Main inMain)
	{
		throw new NotImplementedException();
	}
}
