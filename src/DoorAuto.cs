using UnityEngine;

// A shut door, 16 wide and 64 high, standing on inY at inX: a wall until the level's event
// "doorevent" + inNr (a train's arrival, Train.AddAction) opens it; then it slides up and stays open.
public class DoorAuto : GeneralObject
{
	private const int Height = 64;
	private string doorEvent;
	private int[] tiles;
	private bool open;
	private int time;
	private GameObject door;

	public DoorAuto(Main inMain, int inX, int inY, int inNr)
	{
		SetGeneralVars(inMain, inX, inY);
		keepActive = true;
		doorEvent = "doorevent" + inNr;
		tiles = CloseTiles(game, inX, inY, Height);
		door = gfx.MakeGameObject("DoorAuto", null, inX - 8, inY - Height, gfx.levelSprite.transform, "Walls", 4);
		gfx.SetSprite(door, gfx.GetLevelGfxFrame("LevelObjects/Door", 0));
	}

	public override bool EventCall(string inVer, params float[] inVal)
	{
		if (inVer != doorEvent || open)
		{
			return false;
		}
		open = true;
		OpenTiles(game, (int)x, (int)y, Height, tiles);
		snd.PlayGameSound("DoorOpen");
		return true;
	}

	public override void DoFrameEvent()
	{
		if (open && time < Height)
		{
			time += 2;
			gfx.SetPosY(door, y - Height - time);
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (!open)
		{
			OpenTiles(game, (int)x, (int)y, Height, tiles);
		}
		UnityEngine.Object.Destroy(door);
	}

	// Makes the tiles of a door (a column inHeight high standing on inY) a wall; gives back what
	// they were.
	public static int[] CloseTiles(Game inGame, int inX, int inY, int inHeight)
	{
		int tSize = inGame.tileSize;
		int[] tWas = new int[inHeight / tSize];
		for (int i = 0; i < tWas.Length; i++)
		{
			tWas[i] = inGame.GetTileMaterial(inX / tSize, (inY - inHeight) / tSize + i);
			inGame.SetTileMaterialFromXY(inX / tSize, (inY - inHeight) / tSize + i, 2);
		}
		return tWas;
	}

	public static void OpenTiles(Game inGame, int inX, int inY, int inHeight, int[] inWas)
	{
		int tSize = inGame.tileSize;
		for (int i = 0; i < inWas.Length; i++)
		{
			inGame.SetTileMaterialFromXY(inX / tSize, (inY - inHeight) / tSize + i, inWas[i]);
		}
	}
}
