using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceRobot : GeneralObject
{
	public PoliceRobot(Main inMain)
	{
		throw new NotImplementedException();
	}
}
