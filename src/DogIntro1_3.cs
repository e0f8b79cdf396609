using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DogIntro1_3 : GeneralObject
{
	public DogIntro1_3(Main inMain)
	{
		throw new NotImplementedException();
	}
}
