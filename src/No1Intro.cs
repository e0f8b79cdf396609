using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class No1Intro : GeneralObject
{
	public No1Intro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
