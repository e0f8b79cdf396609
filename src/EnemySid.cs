using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySid : GeneralObject
{
	public EnemySid(Main inMain)
	{
		throw new NotImplementedException();
	}
}
