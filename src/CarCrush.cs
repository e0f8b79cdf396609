using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarCrush : GeneralObject
{
	public CarCrush(Main inMain)
	{
		throw new NotImplementedException();
	}
}
