using System.Collections.Generic;
using UnityEngine;

// A pool of water (look inVer) whose surface is at inY, from inX over inWidth 64-pixel pieces: the
// empty tiles below the surface, down to the first solid one, become water (material 50), where
// players wade slowly and debris sinks (Game.SetCheckInWater while the pool is near the screen).
// Dirty water (inDirty) also hurts the players standing in it.
public class Water : GeneralObject
{
	private const int PieceWidth = 64;
	private int width;
	private bool dirty;
	private bool checking;
	private List<GameObject> surface = new List<GameObject>();

	public Water(Main inMain, int inVer, int inX, int inY, int inWidth, bool inDirty)
	{
		SetGeneralVars(inMain, inX, inY);
		width = inWidth * PieceWidth;
		dirty = inDirty;
		SetTrigger(inX + width / 2, inY);
		SetMargins(width / 2, 0);
		int tSize = game.tileSize;
		for (int tX = inX / tSize; tX < Mathf.Min((inX + width) / tSize, game.level.tileLengthX); tX++)
		{
			for (int tY = inY / tSize; tY < game.level.tileLengthY; tY++)
			{
				int tMaterial = game.GetTileMaterial(tX, tY);
				if (tMaterial != 0 && tMaterial != 50)
				{
					break;
				}
				game.SetTileMaterialFromXY(tX, tY, 50);
			}
		}
		for (int i = 0; i < inWidth; i++)
		{
			GameObject tPiece = gfx.MakeGameObject("Water", null, inX + i * PieceWidth, inY, gfx.levelSprite.transform, "Effects", 1);
			gfx.SetSprite(tPiece, gfx.GetLevelGfxFrame("LevelObjects/Water", Mathf.Clamp(inVer - 1, 0, 4)));
			surface.Add(tPiece);
		}
	}

	public override void ActivateObject()
	{
		if (!checking)
		{
			checking = true;
			game.SetCheckInWater(true);
		}
	}

	public override void InactivateObject()
	{
		if (checking)
		{
			checking = false;
			game.SetCheckInWater(false);
		}
	}

	public override void DoFrameEvent()
	{
		if (dirty)
		{
			HurtPlayer(game.playerOnA, game.player);
			HurtPlayer(game.playerOnB, game.playerB);
		}
	}

	private void HurtPlayer(bool inOn, Player inPlayer)
	{
		if (inOn && inPlayer.InPlay() && inPlayer.locX >= x && inPlayer.locX < x + width && game.IsLocWater(inPlayer.locX, inPlayer.locY - 8f))
		{
			inPlayer.SetHit(0, 0f, -4f, 1, false, 3);
		}
	}

	// The count of pools is left: Game.ResetLevelValues has zeroed it before the objects go.
	public override void Kill()
	{
		isOK = false;
		foreach (GameObject tPiece in surface)
		{
			UnityEngine.Object.Destroy(tPiece);
		}
		surface.Clear();
	}
}
