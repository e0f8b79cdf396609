using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Museum : GeneralObject
{
	public Museum(Main inMain)
	{
		throw new NotImplementedException();
	}
}
