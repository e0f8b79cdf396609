using UnityEngine;

// A shut door standing on inY at inX, inHeight 32-pixel pieces high, drawn on the sorting layer
// inLayer: a wall that opens when a player walks into it. The room behind it (SetHiddenArea) is
// kept off the camera (Game.AddHiddenAreaX) until the door opens.
public class DoorRight : GeneralObject
{
	private int height;
	private int[] tiles;
	private bool open;
	private Rect hiddenArea;
	private GameObject door;

	public DoorRight(Main inMain, int inX, int inY, int inHeight, string inLayer)
	{
		SetGeneralVars(inMain, inX, inY);
		height = inHeight * 32;
		tiles = DoorAuto.CloseTiles(game, inX, inY, height);
		door = gfx.MakeGameObject("DoorRight", null, inX - 8, inY - height, gfx.levelSprite.transform, inLayer, 4);
		gfx.SetSprite(door, gfx.GetLevelGfxFrame("LevelObjects/Door", 0));
		door.transform.localScale = new Vector3(1f, height / 64f, 1f);
	}

	public void SetHiddenArea(Rect inRect)
	{
		hiddenArea = inRect;
		game.AddHiddenAreaX(hiddenArea);
	}

	public override void DoFrameEvent()
	{
		if (!open && (AtDoor(game.playerOnA, game.player) || AtDoor(game.playerOnB, game.playerB)))
		{
			Open();
		}
	}

	// Against the door: the players stop about 8 pixels off its tile column.
	private bool AtDoor(bool inOn, Player inPlayer)
	{
		return inOn && inPlayer.InPlay() && Mathf.Abs(inPlayer.locX - ((int)x / 16 * 16 + 8)) < 24f && inPlayer.locY > y - height && inPlayer.locY <= y;
	}

	private void Open()
	{
		open = true;
		DoorAuto.OpenTiles(game, (int)x, (int)y, height, tiles);
		gfx.SetSprite(door, gfx.GetLevelGfxFrame("LevelObjects/Door", 1));
		snd.PlayGameSound("DoorOpen");
		if (hiddenArea.width > 0)
		{
			game.RemoveHiddenAreaX(hiddenArea);
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (!open)
		{
			DoorAuto.OpenTiles(game, (int)x, (int)y, height, tiles);
		}
		UnityEngine.Object.Destroy(door);
	}
}
