using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Easing
{
	public int endVal;
	public int time;

	public Easing(float a0)
	{
		throw new NotImplementedException();
	}

	public float FrameEvent()
	{
		throw new NotImplementedException();
	}

	public bool IsDone()
	{
		throw new NotImplementedException();
	}

	public void Start(float x, float briefCamX, int num, bool loop = default, bool speed = default, bool reset = default)
	{
		throw new NotImplementedException();
	}

	public void UpdateEndValue(float x)
	{
		throw new NotImplementedException();
	}
}
