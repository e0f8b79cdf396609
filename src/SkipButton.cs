using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkipButton
{
	public SkipButton(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void Disable()
	{
		throw new NotImplementedException();
	}

	public void Enable()
	{
		throw new NotImplementedException();
	}

	public bool FrameEvent()
	{
		throw new NotImplementedException();
	}

	public bool GetEnabled()
	{
		throw new NotImplementedException();
	}
}
