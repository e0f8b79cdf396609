using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DukesCars : GeneralObject
{
	public DukesCars(Main inMain)
	{
		throw new NotImplementedException();
	}
}
