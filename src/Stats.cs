using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Stats
{
	public static int GetInt(string key)
	{
		throw new NotImplementedException();
	}

	public static void SetInt(string key, int value)
	{
		throw new NotImplementedException();
	}
}
