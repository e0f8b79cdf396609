using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BountyName
{
	public BountyName(Main inMain, string a1, int a2, int a3)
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

	public void SetBossPos(bool a0)
	{
		throw new NotImplementedException();
	}

	public void StartMessage()
	{
		throw new NotImplementedException();
	}

	public void StartMessageInstant()
	{
		throw new NotImplementedException();
	}
}
