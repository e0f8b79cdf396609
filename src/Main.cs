using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The start of everything: the component on the root object of the scene. It builds the
// subsystems in the order their constructors need, hands over to the menu system, and passes
// mouse and touch input to the active menu page.
public class Main : MonoBehaviour
{
	public GameObject go;
	public Camera cam;

	public Preferences preferences;
	public Gfx gfx;
	public Snd snd;
	public LoadManager loadManager;
	public GameText gameText;
	public GamePad gamepad;
	public GameData gameData;
	public GameValues gameValues;
	public MainMenu mainMenu;
	public Game game;

	public DevLoader devLoader;
	public DemoSelect demoSelect;
	public DevLevelList devLevelList;

	public bool fps30;
	public string device = "desktop";
	public float lastInputTime;
	public int levelNr = 1;
	public bool devMode;
	public string devLevelName = "";

	private Fade fade;
	private Blackbars blackbars;
	private RestartFromCheckpoint restartFromCheckpoint;

	private Vector2 touchStart;

	void Awake()
	{
		go = gameObject;
		cam = new GameObject("Camera").AddComponent<Camera>();

		// Preferences first: the pad's key bindings are read in its constructor. Gfx before the
		// text, whose split tables measure glyphs; sound and the loader before the first page.
		preferences = new Preferences(this);
		gfx = new Gfx(this);
		snd = new Snd(this);
		loadManager = new LoadManager(this);
		// Its language is loaded with the other settings, in MainMenu.Init.
		gameText = new GameText(this);
		gamepad = new GamePad(this);
		// GameData's difficulty setter looks at game, which must still be null here.
		gameData = new GameData(this);
		gameValues = new GameValues(this);

		mainMenu = go.AddComponent<MainMenu>();
		mainMenu.Init(this, false);
		mainMenu.Load();
		mainMenu.StartPreloader();
	}

	void Update()
	{
		MenuPage tActive = mainMenu.active;
		if (tActive == null)
		{
			return;
		}
		// The pages compare with world positions.
		Vector3 tMouse = cam.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			tActive.ClickPosition(tMouse.x, tMouse.y);
		}
		else
		{
			tActive.HowerPosition(tMouse.x, tMouse.y);
		}
		// A touch that ends is a swipe from where it began.
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch tTouch = Input.GetTouch(i);
			if (tTouch.fingerId != 0)
			{
				continue;
			}
			if (tTouch.phase == TouchPhase.Began)
			{
				touchStart = tTouch.position;
			}
			else if (tTouch.phase == TouchPhase.Ended)
			{
				tActive.Swipe(tTouch.position.x - touchStart.x, tTouch.position.y - touchStart.y);
			}
		}
	}

	// A killed fade cannot be used again, so a new one is made once the last one has ended.
	public Fade GetFade()
	{
		if (fade == null)
		{
			fade = go.AddComponent<Fade>();
			fade.Init(this);
		}
		return fade;
	}

	public void EndFade()
	{
		if (fade != null)
		{
			Destroy(fade);
			fade = null;
		}
	}

	public Blackbars GetBlackbars()
	{
		if (blackbars == null)
		{
			blackbars = new Blackbars(this);
		}
		return blackbars;
	}

	public void KillBlackbars()
	{
		if (blackbars != null)
		{
			blackbars.Kill();
			blackbars = null;
		}
	}

	// Back to the title. A game that is still running is reset first.
	public void StartMainMenu()
	{
		if (game != null && game.IsActive())
		{
			game.ResetGame("mainmenu");
		}
		mainMenu.Reset();
	}

	public void StartRestartFromCheckPoint()
	{
		restartFromCheckpoint = go.AddComponent<RestartFromCheckpoint>();
		restartFromCheckpoint.Init(this);
	}

	public void EndRestartFromCheckPoint()
	{
		if (restartFromCheckpoint != null)
		{
			Destroy(restartFromCheckpoint);
			restartFromCheckpoint = null;
		}
	}

	public void DestroyGameObject(GameObject build)
	{
		Destroy(build);
	}

	// A new loader for the objects of the level data. It reads no more than the level has loaded,
	// so a restart waiting for it goes on at once.
	public void StartDevLoader()
	{
		devLoader = new DevLoader(this);
		if (restartFromCheckpoint != null)
		{
			restartFromCheckpoint.ContinueFromDevLoader();
		}
	}

	// Loads the boss part of the level (x-5 to x-5a or x-5b), named by the boss version set before.
	public void StartGoToBoss()
	{
		mainMenu.StartLoadLevel(gameValues.GetBossLevel());
	}
}
