using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShogunEndFightSystem : GeneralObject
{
	public ShogunEndFightSystem(Main inMain)
	{
		throw new NotImplementedException();
	}
}
