using UnityEngine;

// 1-1: the first time a player stands at a cover spot (beside a crate), how to take cover; then it
// ends.
public class CoverTutorial : GeneralObject
{
	public CoverTutorial(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
	}

	public override void DoFrameEvent()
	{
		if (AtCover(game.playerOnA ? game.player : null) || AtCover(game.playerOnB ? game.playerB : null))
		{
			game.showMessage.Show("tutorialCover", 0);
			Kill();
		}
	}

	private bool AtCover(Player inPlayer)
	{
		return inPlayer != null && inPlayer.InPlay() && game.CheckHidePosition((int)inPlayer.locX, (int)inPlayer.locY) != null;
	}
}
