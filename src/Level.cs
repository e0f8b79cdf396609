using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level
{
	public int[] levelMaterial;
	public int levelSizeX;
	public int levelSizeY;
	public int[] levelTint;
	public int midMaxX;
	public int midMaxY;
	public float startX;
	public float startY;
	public int tileLengthX;
	public int tileLengthY;

	public Level(Main inMain)
	{
		throw new NotImplementedException();
	}

	public void ClearLevel()
	{
		throw new NotImplementedException();
	}

	public void MakeLevel(int a0)
	{
		throw new NotImplementedException();
	}

	public void StartCoverObjects()
	{
		throw new NotImplementedException();
	}

	public void StartLevel(int a0)
	{
		throw new NotImplementedException();
	}
}
