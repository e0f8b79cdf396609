using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wind : PlayObject
{
	public Wind(Main inMain)
	{
		throw new NotImplementedException();
	}
}
