using UnityEngine;

// 2-1: a stretch before the tracks where a train passes without stopping (x 4180): when a player
// gets within a screen of it, a warning; then it ends.
public class MisconductsWatchOut : GeneralObject
{
	public MisconductsWatchOut(Main inMain)
	{
		SetGeneralVars(inMain, 3940, (int)inMain.game.level.startY);
	}

	public override void DoFrameEvent()
	{
		Player tPlayer = game.GetClosestPlayer(x, y);
		if (tPlayer.InPlay() && tPlayer.locX >= x)
		{
			game.showMessage.Show("watchOut", 0);
			Kill();
		}
	}
}
