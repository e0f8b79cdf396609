using System.Collections;
using UnityEngine;

// The developer loader: places the objects of the level data (Level.data.objects) after
// LevelObjects has added the level's set pieces, a few each step, then marks the level loaded
// (levelObjectsLoaded, levelInitiated). Main.StartDevLoader makes one for each load; the loading
// page kills it once the level is ready.
public class DevLoader
{
	private const int PerStep = 8;
	private Main main;
	private bool killed;

	public DevLoader(Main inMain)
	{
		main = inMain;
		main.game.levelObjectsLoaded = false;
	}

	public IEnumerator AddLevelObjects()
	{
		Game tGame = main.game;
		Level.Obj[] tObjects = tGame.level.data.objects ?? new Level.Obj[0];
		for (int i = 0; i < tObjects.Length; i++)
		{
			if (killed)
			{
				yield break;
			}
			AddObject(tObjects[i]);
			if (i % PerStep == PerStep - 1)
			{
				yield return null;
			}
		}
		tGame.levelObjectsLoaded = true;
		tGame.levelInitiated = true;
	}

	private void AddObject(Level.Obj inObj)
	{
		Game tGame = main.game;
		switch (inObj.type)
		{
		case "enemy":
			tGame.AddLevelObject(new EnemyStand(main, inObj.x, inObj.y, inObj.ver, inObj.dir, inObj.name, inObj.val));
			break;
		case "crate":
			tGame.AddLevelObject(new Crate(main, inObj.x, inObj.y, inObj.ver));
			break;
		case "pickup":
			main.gfx.GetPickupInactive(inObj.name, inObj.x, inObj.y, inObj.ver, "", inObj.val, inObj.dir);
			break;
		case "checkpoint":
			tGame.AddLevelObject(new Checkpoint(main, inObj.x, inObj.y, inObj.dir));
			break;
		default:
			Debug.LogError("DevLoader: unknown object " + inObj.type + " in " + main.devLevelName);
			break;
		}
	}

	public void Kill()
	{
		killed = true;
		if (main.devLoader == this)
		{
			main.devLoader = null;
		}
	}
}
