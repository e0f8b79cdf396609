using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background1_1 : PlayObject
{
	public Background1_1(Main inMain)
	{
		throw new NotImplementedException();
	}
}
