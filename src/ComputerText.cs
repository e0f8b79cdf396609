using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerText
{
	public ComputerText(Main inMain, ComputerMap a1, Transform a2)
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public void HideText()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}

	public void StartText(string a0, int a1, int a2, bool a3)
	{
		throw new NotImplementedException();
	}
}
