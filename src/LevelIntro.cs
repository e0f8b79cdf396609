using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelIntro
{
	public LevelIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
