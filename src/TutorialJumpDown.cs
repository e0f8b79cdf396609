using UnityEngine;

// 1-1: the first platform over the street (tiles 43-50, y 352). When a player stands on it, how to
// drop down through it; then it ends.
public class TutorialJumpDown : GeneralObject
{
	private const int Left = 43 * 16;
	private const int Right = 51 * 16;

	public TutorialJumpDown(Main inMain)
	{
		SetGeneralVars(inMain, (Left + Right) / 2, 22 * 16);
		// Holds a checkpoint slot: a bounty restart of 1-1 adds an empty one in its place.
		game.AddCheckpoint(this);
	}

	public override void DoFrameEvent()
	{
		Player tPlayer = game.GetClosestPlayer(x, y);
		if (tPlayer.InPlay() && tPlayer.locY == y && tPlayer.locX >= Left && tPlayer.locX < Right)
		{
			game.showMessage.Show("tutorialJumpDown", 0);
			Kill();
		}
	}
}
