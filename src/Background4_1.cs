using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background4_1 : PlayObject
{
	public Background4_1(Main inMain)
	{
		throw new NotImplementedException();
	}
}
