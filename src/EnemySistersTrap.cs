using UnityEngine;

// The traps of the twins' hideout (4-1): a sentry gun on each wall of the arena and the arrow slits
// in the left wall. The sentries wake when one twin is left (StartTraps): each turns to the closest
// player (CheckSentryTurn) and fires a burst when one is in its line (CheckSentryAim). The arrows
// fly across the top platform when a player stays up there (StartArrows). All stop when the last
// twin falls.
public class EnemySistersTrap
{
	private const int LeftX = 7556;
	private const int RightX = 7978;
	private const int SentryY = 300;
	private const int BurstTime = 100;
	private const int ArrowCount = 5;
	private const int ArrowY = 266;
	private Main main;
	private Game game;
	private Snd snd;
	private EnemySisters sisters;
	private SpriteObject[] sentries;
	private int[] sentryDir = { 1, -1 };
	private int[] sentryTime = { 0, BurstTime / 2 };
	private bool trapsOn;
	private int arrows;
	private int arrowTime;

	public EnemySistersTrap(Main inMain, EnemySisters inSisters)
	{
		main = inMain;
		game = main.game;
		snd = main.snd;
		sisters = inSisters;
		Sprite[] tFrames = main.gfx.GetLevelGfx("LevelObjects/Anims/SistersSentry");
		sentries = new SpriteObject[2];
		for (int i = 0; i < 2; i++)
		{
			sentries[i] = new SpriteObject(main, "SistersSentry" + i, (tFrames.Length > 0) ? tFrames[0] : null, (i == 0) ? LeftX : RightX, SentryY, main.gfx.levelSprite.transform, "Walls", 3, 1f, 1f, false);
			sentries[i].SetDir(sentryDir[i], false);
		}
		snd.AddLevelClipsFromId("uzi");
	}

	public void ActivateObject()
	{
		for (int i = 0; i < 2; i++)
		{
			sentries[i].SetActive(true);
		}
	}

	public void StartTraps()
	{
		trapsOn = true;
	}

	public void StartArrows()
	{
		if (arrows == 0)
		{
			arrows = ArrowCount;
			arrowTime = 0;
		}
	}

	public void DoFrameEvent()
	{
		if (sisters.lastSister != null && sisters.lastSister.status != EnemySister.PLAY)
		{
			trapsOn = false;
			arrows = 0;
		}
		if (trapsOn)
		{
			for (int i = 0; i < 2; i++)
			{
				DoSentry(i);
			}
		}
		if (arrows > 0 && ++arrowTime % 12 == 1)
		{
			arrows--;
			// Arrows fly at the chest of a player on the top platform.
			game.AddEnemyBullet(7, LeftX + 8, ArrowY, 9f, 0f, 1, 1000, 30, true);
			snd.PlayLevelGameSound("MonoKatanaSwoosh", LeftX - game.GetPlayerCenterX(), 0.6f);
		}
	}

	private void DoSentry(int inNr)
	{
		SpriteObject tSentry = sentries[inNr];
		if (CheckSentryTurn(tSentry.x, SentryY, sentryDir[inNr]))
		{
			sentryDir[inNr] = -sentryDir[inNr];
			tSentry.SetDir(sentryDir[inNr], false);
		}
		sentryTime[inNr]++;
		int tShot = sentryTime[inNr] % BurstTime;
		// A burst of three, 8 steps apart.
		if (tShot > 0 && tShot <= 17 && tShot % 8 == 1 && CheckSentryAim(tSentry.x, SentryY, sentryDir[inNr]))
		{
			Player tPlayer = game.GetClosestPlayer(tSentry.x, SentryY, true);
			float tSteps = Mathf.Max(8f, Mathf.Abs(tPlayer.locX - tSentry.x) / 8f);
			float tSpeedY = Mathf.Clamp((tPlayer.locY - 18f - SentryY) / tSteps, -4f, 4f);
			game.AddEnemyBullet(7, tSentry.x + 10 * sentryDir[inNr], SentryY, 8f * sentryDir[inNr], tSpeedY, sentryDir[inNr], 1000 + Mathf.Max(0, main.gameValues.GetWeaponId("uzi")), main.gameValues.GetEnemyWeaponPower("uzi"));
			game.effects.AddEffect("gunfire2", 2, tSentry.x + 10 * sentryDir[inNr], SentryY, 0f, 0f, sentryDir[inNr], null, "Effects", 0);
			snd.PlayLevelGameSound("uzi", tSentry.x - game.GetPlayerCenterX(), 0.7f);
		}
	}

	// A player in play in front of the sentry at inX, inY facing inDir, within its reach.
	public bool CheckSentryAim(float inX, float inY, int inDir)
	{
		Player tPlayer = game.GetClosestPlayer(inX, inY, true);
		if (tPlayer == null || !tPlayer.InPlay())
		{
			return false;
		}
		float tDist = (tPlayer.locX - inX) * inDir;
		return tDist > 0f && tDist < 440f && Mathf.Abs(tPlayer.locY - 18f - inY) < 160f;
	}

	// The closest player is behind the sentry.
	public bool CheckSentryTurn(float inX, float inY, int inDir)
	{
		Player tPlayer = game.GetClosestPlayer(inX, inY, true);
		return tPlayer != null && tPlayer.InPlay() && (tPlayer.locX - inX) * inDir < -8f;
	}

	public void Kill()
	{
		for (int i = 0; i < 2; i++)
		{
			sentries[i].Kill();
		}
		sisters = null;
	}
}
