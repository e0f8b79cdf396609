using UnityEngine;

// The vehicle that brings the players back at a checkpoint (Player.StartWaitSurgeryVehicle).
// Each level and each reset starts it idle, with no player waiting for it. After a restart at a
// Checkpoint it drives up to the players waiting there, stops while they get up, drives off and
// opens player changes again. In co-op it also brings back a partner who is out (revive time
// run out) when the other player passes the next checkpoint.
// status: "idle", "in", "stop", "out".
public class SurgeryVehicle : PlayObject
{
	private const float Speed = 4f;
	// The players lie 50 steps before they get up (Player.StartWaitSurgeryVehicle), then 40.
	private const int DriveInFrames = 50;
	private const int StopFrames = 40;
	private const int DriveOutFrames = 90;

	public string status;
	private Game game;
	private GameObject sprite;
	private SpriteRenderer spriteR;
	private Sprite[] frames;
	private float x;
	private float y;
	private int dir;
	private int time;
	private bool restart;
	private int lastCheckpoint;

	public SurgeryVehicle(Main inMain, Game inGame)
	{
		main = inMain;
		game = inGame;
		status = "idle";
	}

	public void InitLevel()
	{
		Reset();
		restart = game.restartFromCheckpoint;
		lastCheckpoint = game.checkpointId;
		isOK = true;
		game.InactivatePlayObject(this);
		game.ActivatePlayObject(this);
	}

	public void Reset()
	{
		status = "idle";
		restart = false;
		if (sprite != null)
		{
			sprite.SetActive(false);
		}
	}

	public override void Kill()
	{
		Reset();
	}

	public override bool FrameEvent()
	{
		if (status == "idle")
		{
			if (restart)
			{
				// The first step of play after a restart: the players were placed at the checkpoint.
				Checkpoint tCheck = GetCheckpoint();
				restart = tCheck != null;
				if (restart)
				{
					StartDrive(tCheck.x + 124 * tCheck.GetDir(), tCheck.y, tCheck.GetDir());
				}
			}
			else if (game.checkpointId != lastCheckpoint)
			{
				lastCheckpoint = game.checkpointId;
				CheckPartnerOut();
			}
			return true;
		}
		time++;
		if (status == "in")
		{
			Move();
			if (time == DriveInFrames)
			{
				status = "stop";
				time = 0;
			}
		}
		else if (status == "stop")
		{
			if (time == StopFrames)
			{
				status = "out";
				time = 0;
			}
		}
		else if (status == "out")
		{
			Move();
			if (time == DriveOutFrames)
			{
				sprite.SetActive(false);
				status = "idle";
				if (restart)
				{
					restart = false;
					main.mainMenu.canChangePlayers = true;
				}
			}
		}
		return true;
	}

	// The partner who is out comes back beside the other at a newly passed checkpoint.
	private void CheckPartnerOut()
	{
		if (GetCheckpoint() == null || main.gameData.players != 2 || game.playerOnA == game.playerOnB)
		{
			return;
		}
		bool tAddB = game.playerOnA;
		game.revivePlayer.Reset();
		game.CheckStartDeadSecondPlayer();
		Player tBack = tAddB ? game.playerB : game.player;
		Player tOther = tAddB ? game.player : game.playerB;
		tBack.StartWaitSurgeryVehicle(tBack.locX, tBack.locY);
		StartDrive(tBack.locX, tBack.locY, tOther.playerDir);
	}

	// The restart point when it is a Checkpoint of the level data (bosses set others), else null.
	private Checkpoint GetCheckpoint()
	{
		return (game.checkpointId > -1) ? game.checkpointList[game.checkpointId] as Checkpoint : null;
	}

	// Arrives at inX from behind (against inDir) when the players are set down.
	private void StartDrive(float inX, float inY, int inDir)
	{
		if (sprite == null)
		{
			frames = main.gfx.GetGameGfx("SurgeryVehicle");
			sprite = main.gfx.MakeGameObject("SurgeryVehicle", null, 0, 0, main.gfx.levelSprite.transform, "Players", 50);
			spriteR = sprite.GetComponent<SpriteRenderer>();
		}
		dir = inDir < 0 ? -1 : 1;
		x = inX - dir * Speed * DriveInFrames;
		y = inY;
		time = 0;
		status = "in";
		sprite.SetActive(true);
		sprite.transform.localScale = new Vector3(dir, 1, 1);
		Draw();
	}

	private void Move()
	{
		x += dir * Speed;
		Draw();
	}

	private void Draw()
	{
		if (frames.Length > 0)
		{
			spriteR.sprite = frames[time / 4 % frames.Length];
		}
		main.gfx.SetPos(sprite, (int)x, (int)y);
	}
}
