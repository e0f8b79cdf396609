using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShogunMechSystem : GeneralObject
{
	public EnemyShogunMechSystem(Main inMain)
	{
		throw new NotImplementedException();
	}
}
