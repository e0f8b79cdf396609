using UnityEngine;

// 1-3: where the dogs' yard begins (x 1200), the player who gets there first says so, once no
// other line is playing; then it ends.
public class DogIntro1_3 : GeneralObject
{
	public DogIntro1_3(Main inMain)
	{
		SetGeneralVars(inMain, 1200, (int)inMain.game.level.startY);
	}

	public override void DoFrameEvent()
	{
		Player tPlayer = game.GetClosestPlayer(x, y);
		if (tPlayer.InPlay() && tPlayer.locX >= x && !snd.PlayerVoiceIsPlaying())
		{
			snd.PlayPlayerLevelClip(tPlayer, "EncounterDogs", false, true, true);
			Kill();
		}
	}
}
