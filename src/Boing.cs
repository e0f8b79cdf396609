using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boing
{
	public Boing(float a0, float a1)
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

	public void Reset()
	{
		throw new NotImplementedException();
	}

	public void Start(float inX)
	{
		throw new NotImplementedException();
	}
}
