using UnityEngine;

// A secret place of the level: the first player to step into its rect is told "secret found"
// with a sound, and the game's count of secrets found (kept with the saves' info) goes up.
public class SecretFound : GeneralObject
{
	private Rect area;

	public SecretFound(Main inMain, Rect inRect)
	{
		SetGeneralVars(inMain, (int)inRect.center.x, (int)inRect.center.y);
		area = inRect;
		SetMargins((int)inRect.width / 2, (int)inRect.height / 2);
	}

	public override void DoFrameEvent()
	{
		if (IsIn(game.playerOnA, game.player) || IsIn(game.playerOnB, game.playerB))
		{
			game.showMessage.Show("SecretFound", 0);
			snd.PlayGameSound("SecretFound");
			if (main.gameData.secretsFound < byte.MaxValue)
			{
				main.gameData.secretsFound++;
			}
			Kill();
		}
	}

	private bool IsIn(bool inOn, Player inPlayer)
	{
		return inOn && inPlayer.InPlay() && area.Contains(new Vector2(inPlayer.locX, inPlayer.locY - 1f));
	}
}
