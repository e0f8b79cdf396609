using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerBrief
{
	public bool skipClicked;

	public ComputerBrief(Main inMain, ComputerMap a1)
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

	public void Pause()
	{
		throw new NotImplementedException();
	}

	public void Start(bool a0)
	{
		throw new NotImplementedException();
	}

	public void UnPause()
	{
		throw new NotImplementedException();
	}
}
