using UnityEngine;

// 1-1, fresh start: once the level's title is gone, how to move and jump, and when that message
// is gone, how to shoot and throw; then it ends. Started from a checkpoint it does nothing.
public class TutorialIntro : GeneralObject
{
	private static readonly string[] Messages = { "tutorialMove", "tutorialShoot" };
	private int shown;

	public TutorialIntro(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
		// Holds a checkpoint slot: a bounty restart of 1-1 adds an empty one in its place.
		game.AddCheckpoint(this);
	}

	public override void DoFrameEvent()
	{
		if (game.checkpointId != -1 || shown == Messages.Length && !game.showMessageOn)
		{
			Kill();
			return;
		}
		if (!game.levelIntro && !game.showMessageOn)
		{
			game.showMessage.Show(Messages[shown], 0);
			shown++;
		}
	}
}
