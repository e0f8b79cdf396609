using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayObject
{
	public bool isOK;
	public Main main;

	public void CheckMoveObject(float inTempX, float inTempY, float inLocX, float inLocY, Player inPlayer)
	{
		throw new NotImplementedException();
	}

	public bool EventCall(string inVer, float[] inVal)
	{
		throw new NotImplementedException();
	}

	public virtual bool FrameEvent()
	{
		throw new NotImplementedException();
	}

	public bool IsPlaying()
	{
		throw new NotImplementedException();
	}

	public virtual void Kill()
	{
		throw new NotImplementedException();
	}
}
