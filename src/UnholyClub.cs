using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnholyClub
{
	public UnholyClub(Main inMain, UnholySystem a1)
	{
		throw new NotImplementedException();
	}

	public void DoDebris()
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void Start(float a0, float a1, int a2, int dir)
	{
		throw new NotImplementedException();
	}

	public void Stop()
	{
		throw new NotImplementedException();
	}
}
