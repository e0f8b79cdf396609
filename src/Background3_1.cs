using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background3_1 : PlayObject
{
	public Background3_1(Main inMain)
	{
		throw new NotImplementedException();
	}
}
