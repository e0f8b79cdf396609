using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurgeryVehicle
{
	public SurgeryVehicle(Main inMain, Game a1)
	{
		throw new NotImplementedException();
	}

	public void InitLevel()
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}
}
