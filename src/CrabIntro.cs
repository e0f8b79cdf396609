using UnityEngine;

// 4-1: before the flooded street where the crab robot lurks (x 4900), the player who gets there
// first says so, once no other line is playing; then it ends.
public class CrabIntro : GeneralObject
{
	public CrabIntro(Main inMain)
	{
		SetGeneralVars(inMain, 4900, (int)inMain.game.level.startY);
	}

	public override void DoFrameEvent()
	{
		Player tPlayer = game.GetClosestPlayer(x, y);
		if (tPlayer.InPlay() && tPlayer.locX >= x && !snd.PlayerVoiceIsPlaying())
		{
			snd.PlayPlayerLevelClip(tPlayer, "EncounterCrab", false, true, true);
			Kill();
		}
	}
}
