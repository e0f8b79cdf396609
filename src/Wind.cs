using UnityEngine;

// Head wind on the roofs of the speeding cars (3-5a): every step it pushes each player in play a
// little to the left, unless a wall is in the way or the player holds on in cover (a move play
// object: Game.CheckMoveObjects).
public class Wind : PlayObject
{
	private const float Push = 0.6f;

	public Wind(Main inMain)
	{
		main = inMain;
	}

	public override void CheckMoveObject(float inTempX, float inTempY, float inLocX, float inLocY, Player inPlayer)
	{
		Game tGame = main.game;
		if (!inPlayer.InPlay() || inPlayer.PlayerInCover() || tGame.IsLocWall(inLocX - Push - 7f, inLocY - 4f) || tGame.IsLocWall(inLocX - Push - 7f, inLocY - 20f))
		{
			return;
		}
		inPlayer.MovePlayer(Mathf.Max(inLocX - Push, 8f), inLocY);
	}
}
