using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Preferences
{
	public bool prefrencesInitialized;

	public string GetString(string key)
	{
		throw new NotImplementedException();
	}

	public bool HasKey(string a0)
	{
		throw new NotImplementedException();
	}

	public void InactivateCRTifEnabled()
	{
		throw new NotImplementedException();
	}

	public void LoadSettings()
	{
		throw new NotImplementedException();
	}

	public void ReActivateCRTifEnabled()
	{
		throw new NotImplementedException();
	}

	public void SaveCheck()
	{
		throw new NotImplementedException();
	}

	public void SetInt(string a0, int a1)
	{
		throw new NotImplementedException();
	}

	public void SetString(string a0, string inButton)
	{
		throw new NotImplementedException();
	}
}
