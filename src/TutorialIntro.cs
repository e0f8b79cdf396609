using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialIntro : GeneralObject
{
	public TutorialIntro(Main inMain)
	{
		throw new NotImplementedException();
	}
}
