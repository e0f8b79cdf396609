using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background1_2 : PlayObject
{
	public Background1_2(Main inMain)
	{
		throw new NotImplementedException();
	}
}
