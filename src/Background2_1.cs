using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background2_1 : PlayObject
{
	public Background2_1(Main inMain)
	{
		throw new NotImplementedException();
	}
}
