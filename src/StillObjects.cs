/*
 * Builds every prop once in the constructor, hidden, and keeps its place in a parallel list. Each
 * frame then shows only the props in screen range, and Kill destroys them all.
 */
using System.Collections.Generic;
using UnityEngine;

// The level's still props (Level data "stills": frame, x, y, frames of the sheet
// "LevelObjects/Stills/Area<n>"), each shown while near the screen.
public class StillObjects : GeneralObject
{
	private List<GameObject> props = new List<GameObject>();
	private List<Vector2> places = new List<Vector2>();

	public StillObjects(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
		int[] tStills = game.level.data.stills;
		// With no stills data both lists stay empty, so the frame event does nothing.
		if (tStills == null)
		{
			return;
		}
		Sprite[] tFrames = gfx.GetLevelGfx("LevelObjects/Stills/Area" + (main.gameData.areaNr + 1));
		// Reads triples of frame, x and y; one or two trailing values that do not make a full
		// triple are skipped.
		for (int i = 0; i + 2 < tStills.Length; i += 3)
		{
			GameObject tProp = gfx.MakeGameObject("Still", null, tStills[i + 1], tStills[i + 2], gfx.levelSprite.transform, "Walls", -10);
			gfx.SetSprite(tProp, tFrames[tStills[i]]);
			tProp.SetActive(false);
			props.Add(tProp);
			places.Add(new Vector2(tStills[i + 1], tStills[i + 2]));
		}
	}

	public override void DoFrameEvent()
	{
		for (int i = 0; i < props.Count; i++)
		{
			props[i].SetActive(game.IsObjectInScreenRange(places[i].x, places[i].y, 64, 64));
		}
	}

	public override void Kill()
	{
		isOK = false;
		foreach (GameObject tProp in props)
		{
			UnityEngine.Object.Destroy(tProp);
		}
		props.Clear();
	}
}
