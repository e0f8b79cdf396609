using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerNoise
{
	public ComputerNoise(Main inMain, ComputerMap a1)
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

	public void Start()
	{
		throw new NotImplementedException();
	}

	public void Stop()
	{
		throw new NotImplementedException();
	}
}
