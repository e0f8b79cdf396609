using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plane1_4 : GeneralObject
{
	public Plane1_4(Main inMain)
	{
		throw new NotImplementedException();
	}
}
