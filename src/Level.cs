using System;
using System.Collections.Generic;
using UnityEngine;

// The tile map of the level named by main.devLevelName, read from Resources/Levels/<name>.json:
// its size in tiles, rectangles of tile material (the codes of Game.IsGround, IsWall and the
// like), the players' start, the cover spots, the still props and the objects that the dev loader
// places. MakeLevel reads it, StartLevel shows it, ClearLevel takes it down.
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
	public LevelFile data;

	private const int TileSize = 16;
	private Main main;
	private Gfx gfx;
	private List<GameObject> tiles = new List<GameObject>();

	[Serializable]
	public class LevelFile
	{
		public int width;			// tiles
		public int height;
		public int startX;			// world units; startY is the ground the players stand on
		public int startY;
		public int[] tiles;			// x, y, width, height, material: rectangles in tiles
		public int[] covers;		// x, y, side (1 left, 2 right, 3 either): cover spots
		public int[] stills;		// frame, x, y: props shown by StillObjects
		public Obj[] objects;		// placed by the dev loader
	}

	// One object of the level data, x and y in world units. type: "enemy" (EnemyStand, given ver,
	// dir, name = weapon and val in the order of its parameters), "crate" (Crate: ver), "pickup"
	// (name = pickup, ver = score, val = ammo or stash number, dir), "checkpoint" (dir).
	[Serializable]
	public class Obj
	{
		public string type;
		public int x;
		public int y;
		public int ver;
		public int dir = 1;
		public string name;
		public int val;
	}

	public Level(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
	}

	public void MakeLevel(int inArea)
	{
		ClearLevel();
		TextAsset tFile = Resources.Load<TextAsset>("Levels/" + main.devLevelName);
		data = JsonUtility.FromJson<LevelFile>(tFile.text);
		tileLengthX = data.width;
		tileLengthY = data.height;
		levelMaterial = new int[tileLengthX * tileLengthY];
		for (int i = 0; i + 4 < data.tiles.Length; i += 5)
		{
			for (int ty = data.tiles[i + 1]; ty < data.tiles[i + 1] + data.tiles[i + 3]; ty++)
			{
				for (int tx = data.tiles[i]; tx < data.tiles[i] + data.tiles[i + 2]; tx++)
				{
					levelMaterial[ty * tileLengthX + tx] = data.tiles[i + 4];
				}
			}
		}
		levelTint = null;
		levelSizeX = tileLengthX * TileSize * gfx.myRes;
		levelSizeY = tileLengthY * TileSize * gfx.myRes;
		// The mid layer is a strip one screen wide and high, repeated.
		midMaxX = gfx.screenWidth;
		midMaxY = gfx.screenHeight;
		startX = data.startX;
		startY = data.startY;
		gfx.levelWidth = tileLengthX * TileSize;
		gfx.levelHeight = tileLengthY * TileSize;
	}

	// Shows the map: the level layer (parent of every level object), the tiles, and the mid and
	// back layers of the area, which scroll at a half and a quarter of the camera.
	public void StartLevel(int inArea)
	{
		if (gfx.levelSprite == null)
		{
			gfx.levelSprite = new GameObject("Level");
			gfx.levelSprite.transform.localScale = gfx.myResVector;
		}
		if (gfx.midSprite == null)
		{
			gfx.midSprite = gfx.MakeGameObject("Mid", null, 0, 0, null, "Mid", 0);
			gfx.bgSprite = gfx.MakeGameObject("Background", null, 0, 0, null, "Background", 0);
		}
		gfx.SetSprite(gfx.midSprite, Resources.Load<Sprite>("Levels/Area" + inArea + "/Mid"));
		gfx.SetSprite(gfx.bgSprite, Resources.Load<Sprite>("Levels/Area" + inArea + "/Background"));
		gfx.midSprite.SetActive(true);
		gfx.bgSprite.SetActive(true);
		Sprite tTile = Resources.Load<Sprite>("Levels/Tiles");
		for (int i = 0; i + 4 < data.tiles.Length; i += 5)
		{
			GameObject tObj = gfx.MakeGameObject("Tiles" + data.tiles[i + 4], null, data.tiles[i] * TileSize, data.tiles[i + 1] * TileSize, gfx.levelSprite.transform, "Walls", 0);
			gfx.SetSprite(tObj, tTile);
			gfx.SetScale(tObj, data.tiles[i + 2], data.tiles[i + 3]);
			tiles.Add(tObj);
		}
		Game tGame = main.game;
		tGame.midMovePartX = 2f;
		tGame.midMovePartY = 2f;
		tGame.bgMovePartX = 4f;
		tGame.bgMovePartY = 4f;
	}

	// The cover spots of the data, added again on every load of the level objects.
	public void StartCoverObjects()
	{
		if (data.covers == null)
		{
			return;
		}
		for (int i = 0; i + 2 < data.covers.Length; i += 3)
		{
			main.game.AddHidePosition(new int[] { data.covers[i], data.covers[i + 1], data.covers[i + 2] });
		}
	}

	public void ClearLevel()
	{
		foreach (GameObject tObj in tiles)
		{
			UnityEngine.Object.Destroy(tObj);
		}
		tiles.Clear();
		if (gfx.midSprite != null)
		{
			gfx.midSprite.SetActive(false);
			gfx.bgSprite.SetActive(false);
		}
	}
}
