using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamPoi
{
	public CamPoi(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Add(Rect inRect, string inMode, float inMoveX, float inMoveY, int inVersion, int inDuration, int inStartTime, float inX1, float inX2, int inAlt)
	{
		throw new NotImplementedException();
	}

	public void Clear()
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void InitLevel()
	{
		throw new NotImplementedException();
	}

	public void Instant()
	{
		throw new NotImplementedException();
	}
}
