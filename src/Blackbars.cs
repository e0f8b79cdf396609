using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blackbars
{
	public void FadeIn(object a0 = null, int time = 0)
	{
		throw new NotImplementedException();
	}

	public void FadeOut(object a0 = null, int time = 0)
	{
		throw new NotImplementedException();
	}

	public void HideBars()
	{
		throw new NotImplementedException();
	}

	public void ShowBars()
	{
		throw new NotImplementedException();
	}
}
