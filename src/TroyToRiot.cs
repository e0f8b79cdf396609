using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TroyToRiot : GeneralObject
{
	public TroyToRiot(Main inMain)
	{
		throw new NotImplementedException();
	}
}
