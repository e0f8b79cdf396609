using UnityEngine;

// A fallen partner waiting to be revived (co-op): playerNr and deadPlayer while isOK, the steps
// left in reviveTime, the body at x, y. Reset ends any revive; Pause holds it during cutscenes.
// Game.CheckGameOver starts it; while it runs it is in Game's play list. The partner holding
// action at the body (ActionButton sets IsReviving) fills the bar; a full bar brings the player
// back where they fell, with half health. When the time runs out the player stays out until the
// next checkpoint (SurgeryVehicle) or restart.
public class RevivePlayer : PlayObject
{
	private const int ReviveFrames = 900;
	private const int HoldFrames = 90;

	public Player deadPlayer;
	public int playerNr;
	public int reviveTime;
	public float x;
	public float y;
	private bool paused;
	private Game game;
	private ReviveSign sign;
	private ReviveTimeSign timeSign;
	private int holdTime;
	private int fadeTime;

	public RevivePlayer(Main inMain)
	{
		main = inMain;
		game = main.game;
		Reset();
	}

	public override void Kill()
	{
		Reset();
	}

	public void Pause()
	{
		paused = true;
	}

	public void ReGenerateText()
	{
		if (sign != null)
		{
			sign.GenerateText();
			sign.GenerateButtonArray();
			timeSign.GenerateText();
		}
	}

	public void Reset()
	{
		isOK = false;
		playerNr = 0;
		deadPlayer = null;
		reviveTime = 0;
		paused = false;
		holdTime = 0;
		fadeTime = 0;
		if (sign != null)
		{
			sign.Clear();
			timeSign.Clear();
		}
	}

	public void Start(Player playerB)
	{
		if (sign == null)
		{
			sign = new ReviveSign(main, this);
			timeSign = new ReviveTimeSign(main, this);
		}
		deadPlayer = playerB;
		playerNr = playerB.playerNr;
		x = playerB.locX;
		y = playerB.locY;
		reviveTime = ReviveFrames;
		holdTime = 0;
		fadeTime = 0;
		paused = false;
		isOK = true;
		// Items lying on the body are pushed aside, so the action key revives instead of taking them.
		game.EventCallActiveObjects("moveitemsforrevive", x, y);
		sign.StartSign();
		sign.ShowReviveProgress(0);
		timeSign.StartSign();
		// Listed once, however often a revive starts.
		game.InactivatePlayObject(this);
		game.ActivatePlayObject(this);
	}

	public void Unpause()
	{
		paused = false;
	}

	public override bool FrameEvent()
	{
		sign.FrameEvent();
		timeSign.FrameEvent();
		if (!isOK)
		{
			// The signs shrink away over 10 steps, then the object leaves the play list.
			fadeTime--;
			return fadeTime > 0;
		}
		if (paused)
		{
			return true;
		}
		Player tPartner = playerNr == 1 ? (game.playerOnB ? game.playerB : null) : (game.playerOnA ? game.player : null);
		if (tPartner != null && tPartner.IsReviving())
		{
			holdTime++;
			if (holdTime >= HoldFrames)
			{
				Revive(tPartner);
				return true;
			}
		}
		else
		{
			holdTime = 0;
		}
		sign.ShowReviveProgress((float)holdTime / HoldFrames);
		reviveTime--;
		sign.ShowReviveTime();
		if (reviveTime <= 0)
		{
			End();
			game.hud.UpdateHud();
		}
		return true;
	}

	private void Revive(Player inPartner)
	{
		int tNr = playerNr;
		inPartner.SetReviving(false);
		End();
		if (tNr == 2)
		{
			game.AddPlayerTwo(x, y, true);
		}
		else
		{
			game.AddPlayerOne(x, y, true);
		}
	}

	// The revive is over (done or timed out): the signs fade out.
	private void End()
	{
		isOK = false;
		playerNr = 0;
		deadPlayer = null;
		holdTime = 0;
		fadeTime = 11;
		sign.StartFadeOut();
		timeSign.StartFadeOut();
	}
}
