using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowMessage
{
	public ShowMessage(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void FrameEvent()
	{
		throw new NotImplementedException();
	}

	public bool Init(int i)
	{
		throw new NotImplementedException();
	}

	public void RenderMessages()
	{
		throw new NotImplementedException();
	}

	public void Reset()
	{
		throw new NotImplementedException();
	}

	public void Show(string a0, int a1)
	{
		throw new NotImplementedException();
	}
}
