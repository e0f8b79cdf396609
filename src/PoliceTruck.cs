using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceTruck : GeneralObject
{
	public PoliceTruck(Main inMain)
	{
		throw new NotImplementedException();
	}
}
