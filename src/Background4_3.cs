using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Background4_3 : PlayObject
{
	public Background4_3(Main inMain)
	{
		throw new NotImplementedException();
	}
}
