using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Elevator : GeneralObject
{
	public Elevator()
	{
		throw new NotImplementedException();
	}

	public void SetVars(Main main, int a1, int a2, int a3, int a4, bool a5, float a6, bool a7)
	{
		throw new NotImplementedException();
	}
}
