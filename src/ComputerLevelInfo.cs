using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerLevelInfo
{
	public ComputerLevelInfo(Main inMain, ComputerMap a1, ComputerLevel a2)
	{
		throw new NotImplementedException();
	}

	public void ClickBack()
	{
		throw new NotImplementedException();
	}

	public void ClickLeft()
	{
		throw new NotImplementedException();
	}

	public void ClickRight()
	{
		throw new NotImplementedException();
	}

	public void ClickStart()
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
