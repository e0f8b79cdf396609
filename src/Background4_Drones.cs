using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background4_Drones : PlayObject
{
	public Background4_Drones(Main inMain)
	{
		throw new NotImplementedException();
	}
}
