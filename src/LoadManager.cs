using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadManager
{
	public bool globalAudioLoaded;

	public void AddLoadTime(string text)
	{
		throw new NotImplementedException();
	}

	public string GetMs(float seconds)
	{
		throw new NotImplementedException();
	}

	public bool IsLevelClipsLoaded()
	{
		throw new NotImplementedException();
	}

	public void StartLoadLevelClipBundles()
	{
		throw new NotImplementedException();
	}
}
