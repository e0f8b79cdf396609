using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialJumpDown : GeneralObject
{
	public TutorialJumpDown(Main inMain)
	{
		throw new NotImplementedException();
	}
}
