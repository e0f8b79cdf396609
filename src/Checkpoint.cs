using UnityEngine;

// A checkpoint placed by the level data. The first living player to pass it (in its direction)
// makes it the restart point, unless a later one is set already; a death then brings the players
// back here by the surgery vehicle (Game.MovePlayersToCheckPoint). Items are not kept.
public class Checkpoint : GeneralObject
{
	private int id;
	private int dir;

	public Checkpoint(Main inMain, int inX, int inY, int inDir)
	{
		SetGeneralVars(inMain, inX, inY);
		dir = inDir < 0 ? -1 : 1;
		id = game.AddCheckpoint(this);
	}

	public override void DoFrameEvent()
	{
		if (game.checkpointId == id)
		{
			return;
		}
		if (game.checkpointId > -1 && game.checkpointList[game.checkpointId].GetX() >= x)
		{
			return;
		}
		if (Passed(game.playerOnA, game.player) || Passed(game.playerOnB, game.playerB))
		{
			game.SetCheckpoint(id, false, false);
		}
	}

	private bool Passed(bool inOn, Player inPlayer)
	{
		return inOn && inPlayer.health > 0 && (inPlayer.locX - x) * dir >= 0;
	}

	public override int GetDir()
	{
		return dir;
	}
}
