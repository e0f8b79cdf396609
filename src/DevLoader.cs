using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DevLoader
{
	public IEnumerator AddLevelObjects()
	{
		throw new NotImplementedException();
	}

	public void Kill()
	{
		throw new NotImplementedException();
	}
}
