using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnholyElevator : GeneralObject
{
	public UnholyElevator(Main inMain, UnholyToElevator a1)
	{
		throw new NotImplementedException();
	}
}
