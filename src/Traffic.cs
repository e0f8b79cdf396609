using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Traffic : GeneralObject
{
	public Traffic(Main inMain)
	{
		throw new NotImplementedException();
	}
}
