using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RingoSystem : GeneralObject
{
	public RingoRoadRage ringoRoadRage;

	public RingoSystem(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void EndIntro()
	{
		throw new NotImplementedException();
	}

	public void ExplodeCart(int a0)
	{
		throw new NotImplementedException();
	}
}
