using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CyraBike : GeneralObject
{
	public CyraBike(Main inMain)
	{
		throw new NotImplementedException();
	}
}
