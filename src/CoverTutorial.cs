using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoverTutorial : GeneralObject
{
	public CoverTutorial(Main inMain)
	{
		throw new NotImplementedException();
	}
}
