using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Thunder : PlayObject
{
	public Thunder(Main inMain)
	{
		throw new NotImplementedException();
	}
}
