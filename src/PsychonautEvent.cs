using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PsychonautEvent : GeneralObject
{
	public PsychonautEvent(Main inMain)
	{
		throw new NotImplementedException();
	}
}
