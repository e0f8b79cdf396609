using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Main
{
	public Camera cam;
	public DemoSelect demoSelect;
	public string device;
	public DevLevelList devLevelList;
	public string devLevelName;
	public DevLoader devLoader;
	public bool devMode;
	public bool fps30;
	public Game game;
	public GameData gameData;
	public GamePad gamepad;
	public GameText gameText;
	public GameValues gameValues;
	public Gfx gfx;
	public GameObject go;
	public float lastInputTime;
	public int levelNr;
	public LoadManager loadManager;
	public MainMenu mainMenu;
	public Preferences preferences;
	public Snd snd;

	public void DestroyGameObject(GameObject build)
	{
		throw new NotImplementedException();
	}

	public void EndFade()
	{
		throw new NotImplementedException();
	}

	public void EndRestartFromCheckPoint()
	{
		throw new NotImplementedException();
	}

	public Blackbars GetBlackbars()
	{
		throw new NotImplementedException();
	}

	public Fade GetFade()
	{
		throw new NotImplementedException();
	}

	public void KillBlackbars()
	{
		throw new NotImplementedException();
	}

	public void StartDevLoader()
	{
		throw new NotImplementedException();
	}

	public void StartGoToBoss()
	{
		throw new NotImplementedException();
	}

	public void StartMainMenu()
	{
		throw new NotImplementedException();
	}

	public void StartRestartFromCheckPoint()
	{
		throw new NotImplementedException();
	}
}
