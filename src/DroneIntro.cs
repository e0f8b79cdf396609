using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DroneIntro : GeneralObject
{
	public DroneIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
