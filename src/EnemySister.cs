using UnityEngine;

// One of the twins of 4-1 (EnemySisters runs both, their bar, voices and traps). In the fight she
// leaps between the perches of the hideout (EnemySisters.GetPosNrX/Y; sister 1 takes them mirrored
// from the right wall), and from each one she throws shuriken at the closest player or, with a
// player next to her, cuts with her katana. Each hit goes through EnemySisters.SisterGetHurt, which
// shares the damage between the two, before it is taken here. When her sister falls she rages:
// quicker, and the traps wake (StartTraps). The last one to fall drops the bounty's reward.
public class EnemySister : Hurtable
{
	public const string PLAY = "play";
	private const int JumpTime = 28;
	private const int SlashDamage = 30;
	private const int HitFlashFrames = 4;
	private const int RewardTime = 120;
	public Emoticon emoticon;
	public float emoX;
	public float emoY = -56f;
	public SpriteObject enemy;
	public string status = "idle";
	private EnemySisters sisters;
	private int nr;
	private Sprite[] frames;
	private int startHealth;
	private string playStatus;
	private int time;
	private int waitTime;
	private int dir = -1;
	private bool rage;
	private bool last;
	private int posNr = -1;
	private float fromX;
	private float fromY;
	private float toX;
	private float toY;
	private int hitFlash;
	private int shownFrame = -1;
	private Player player;

	// Sheet frames: 0-1 standing, 2 leaping up, 3 coming down, 4-5 throwing, 6-8 the cut, 9 on a
	// wall, 10-12 falling, 12 lying.
	public EnemySister(Main inMain, int inNr, int inX, int inY, EnemySisters inSisters)
	{
		SetGeneralVars(inMain, inX, inY);
		nr = inNr;
		sisters = inSisters;
		isHostile = true;
		frames = gfx.GetLevelGfx("Enemies/EnemySister" + nr);
		health = main.gameValues.GetEnemyHP("Sister" + nr, true);
		startHealth = health;
		SetHitSize(10, 10, 46, 0, true);
		enemy = new SpriteObject(main, "Sister" + nr, Frame(0), inX, inY, gfx.levelSprite.transform, "Enemies2", nr, 1f, 1f, false);
		enemy.SetDir(dir, false);
		// Until the fight the voice marks show both twins on one portrait.
		emoticon = new Emoticon(main, game.hud.GetPortrait("Sisters"), 2);
		string tPath = "Audio/Voices/EnemySisters/Sister" + nr + "/";
		AddClips(tPath, "Hurt", 5);
		AddClips(tPath, "Attack", 5);
		AddClips(tPath, "Comment", 5);
		AddClips(tPath, "Rage", 7);
	}

	private void AddClips(string inPath, string inName, int inCount)
	{
		for (int i = 1; i <= inCount; i++)
		{
			snd.AddLevelClip("Sister" + nr + inName + i, inPath + inName + i);
		}
	}

	private Sprite Frame(int inNr)
	{
		return (inNr < frames.Length) ? frames[inNr] : null;
	}

	private void ShowFrame(int inNr)
	{
		if (inNr != shownFrame)
		{
			shownFrame = inNr;
			enemy.SetSprite(Frame(inNr));
		}
	}

	public void SetStartHealth(int inHealth)
	{
		startHealth = inHealth;
	}

	public int GetStartHealth()
	{
		return startHealth;
	}

	// She shows up at her place when the players come in (the intro).
	public override void ActivateObject()
	{
		enemy.SetPos(x, y);
		enemy.SetActive(true);
	}

	// The fight begins: inFrames of standing, then the first leap.
	public void StartPlayWait(int inFrames)
	{
		if (status != PLAY)
		{
			status = PLAY;
			SetCanBeHurt(true);
		}
		StartWait(inFrames);
	}

	// Her sister has fallen.
	public void StartRage()
	{
		rage = true;
		sisters.StartTraps(this);
		sisters.SayComment(nr, x, true);
	}

	public override bool FrameEvent()
	{
		if (status == "idle")
		{
			ShowFrame((++time / 20) % 2);
		}
		else if (status == PLAY)
		{
			DoPlay();
		}
		else if (status == "dying")
		{
			DoDying();
		}
		DoBurning();
		return isOK;
	}

	private void DoPlay()
	{
		time++;
		CheckHitFlash();
		player = game.GetClosestPlayer(x, y, true);
		if (playStatus == "wait")
		{
			DoWait();
		}
		else if (playStatus == "jump")
		{
			DoJump();
		}
		else if (playStatus == "throw")
		{
			DoThrow();
		}
		else if (playStatus == "slash")
		{
			DoSlash();
		}
		CheckShot();
	}

	private void StartWait(int inFrames)
	{
		playStatus = "wait";
		time = 0;
		waitTime = inFrames;
	}

	private void DoWait()
	{
		if (GetPosType() == 4)
		{
			ShowFrame(9);
		}
		else
		{
			FacePlayer();
			ShowFrame((time / 20) % 2);
		}
		if (time == 20 && Random.value < 0.2f)
		{
			sisters.SayComment(nr, x);
		}
		if (time >= waitTime)
		{
			StartJump();
		}
	}

	private int GetPosType()
	{
		return (posNr < 0) ? -1 : sisters.GetPosNrType(posNr);
	}

	private void FacePlayer()
	{
		int tDir = (player.locX < x) ? -1 : 1;
		if (tDir != dir)
		{
			dir = tDir;
			enemy.SetDir(dir, false);
		}
	}

	// A leap to another of the ten perches.
	private void StartJump()
	{
		int tNr = Random.Range(0, 9);
		if (tNr >= posNr && posNr >= 0)
		{
			tNr++;
		}
		posNr = tNr;
		fromX = x;
		fromY = y;
		toX = sisters.GetPosNrX(posNr, nr);
		toY = sisters.GetPosNrY(posNr);
		dir = (toX < x) ? -1 : 1;
		enemy.SetDir(dir, false);
		snd.PlayLevelGameSound((Mathf.Abs(toY - fromY) < 8f) ? "Dash" : "JumpFast", x - game.GetPlayerCenterX(), 1f);
		playStatus = "jump";
		time = 0;
	}

	private void DoJump()
	{
		int tTime = rage ? JumpTime * 3 / 4 : JumpTime;
		float tPart = Mathf.Min(1f, (float)time / tTime);
		// A straight line between the perches, lifted by an arc 60 high.
		SetPos(Mathf.Lerp(fromX, toX, tPart), Mathf.Lerp(fromY, toY, tPart) - Mathf.Sin(tPart * Mathf.PI) * 60f);
		ShowFrame((tPart < 0.5f) ? 2 : 3);
		if (tPart >= 1f)
		{
			if (GetPosType() != 4)
			{
				snd.PlayLevelGameSound("BountyLanding", x - game.GetPlayerCenterX(), 0.6f);
			}
			FacePlayer();
			if (CloseToPlayer())
			{
				playStatus = "slash";
			}
			else
			{
				playStatus = "throw";
			}
			time = 0;
		}
	}

	private bool CloseToPlayer()
	{
		return player.InPlay() && Mathf.Abs(player.locX - x) < 56f && Mathf.Abs(player.locY - y) < 40f;
	}

	// Shuriken at the player: one, or three spread in a rage.
	private void DoThrow()
	{
		ShowFrame((time < 10) ? 4 : 5);
		if (time == 10)
		{
			if (Random.value < 0.3f)
			{
				sisters.SayAttack(nr, x);
			}
			if (player.InPlay())
			{
				int tId = 1000 + Mathf.Max(0, main.gameValues.GetWeaponId("shuriken"));
				int tPower = main.gameValues.GetEnemyWeaponPower("shuriken");
				float tX = x + 10f * dir;
				float tY = y - 30f;
				float tSteps = Mathf.Max(8f, Mathf.Abs(player.locX - tX) / 7f);
				float tSpeedY = Mathf.Clamp((player.locY - 18f - tY) / tSteps, -6f, 6f);
				for (int i = rage ? -1 : 0; i <= (rage ? 1 : 0); i++)
				{
					game.AddEnemyBullet(7, tX, tY, 7f * dir, tSpeedY + i * 0.8f, dir, tId, tPower);
				}
				snd.PlayLevelGameSound("shuriken", x - game.GetPlayerCenterX(), 1f);
			}
		}
		if (time >= 24)
		{
			StartWait(rage ? Random.Range(25, 45) : Random.Range(50, 90));
		}
	}

	// The katana: the players close in front are cut.
	private void DoSlash()
	{
		ShowFrame(6 + Mathf.Min(2, time / 6));
		if (time == 8)
		{
			sisters.SayAttack(nr, x);
			snd.PlayLevelGameSound("MonoKatanaSwoosh", x - game.GetPlayerCenterX(), 1f);
			if (game.CheckHitPlayers(x - 20f + dir * 30f, x + 20f + dir * 30f, y - 40f, y + 20f, dir, 4f, -4f, SlashDamage))
			{
				snd.PlayLevelGameSound("MonoKatanaHit", x - game.GetPlayerCenterX(), 1f);
			}
		}
		if (time >= 30)
		{
			StartWait(rage ? 20 : 45);
		}
	}

	private void SetPos(float inX, float inY)
	{
		x = inX;
		y = inY;
		enemy.SetPos(x, y);
	}

	private void CheckHitFlash()
	{
		if (hitFlash > 0 && --hitFlash == 0)
		{
			gfx.SetNormalColor(enemy.renderer);
		}
	}

	protected override bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
	{
		if (status != PLAY || health <= 0)
		{
			return false;
		}
		// The pair shares the hit first (and may leave this one with almost nothing).
		sisters.SisterGetHurt(nr, inVal);
		health -= inVal;
		hitFlash = HitFlashFrames;
		gfx.SetWhiteColor(enemy.renderer);
		if (health <= 0)
		{
			health = 0;
			sisters.UpdateHealthbar();
			StartDying();
			return true;
		}
		sisters.UpdateHealthbar();
		sisters.TriggerPlayerVoiceline();
		sisters.HurtSound(nr, x);
		return true;
	}

	private void StartDying()
	{
		status = "dying";
		time = 0;
		SetCanBeHurt(false);
		game.AddKill(killSource);
		// The first to fall leaves her sister raging (and saying so); the last one's line is her
		// own.
		last = sisters.IsLastDying(this);
		if (last)
		{
			game.bountyDead = true;
			sisters.PlayVoice(nr, "DyingSisters", 1f, true);
		}
	}

	// She falls where she was hit; the last one drops the reward when she lies still.
	private void DoDying()
	{
		time++;
		CheckHitFlash();
		if (y < sisters.GetPosNrY(6) && !game.IsLocGround((int)x, (int)y))
		{
			SetPos(x, Mathf.Min(y + Mathf.Min(time * 0.4f, 8f), sisters.GetPosNrY(6)));
		}
		ShowFrame(10 + Mathf.Min(2, time / 15));
		if (time == RewardTime)
		{
			status = "dead";
			if (last)
			{
				Player tPlayer = game.GetClosestPlayer(x, y, true);
				gfx.GetPickup("score", x, y - 30f, 4, "throw", 0, (tPlayer.locX < x) ? -1 : 1);
			}
		}
	}

	public override void Kill()
	{
		isOK = false;
		SetCanBeHurt(false);
		if (emoticon != null)
		{
			emoticon.Kill();
			emoticon = null;
		}
		enemy.Kill();
		sisters = null;
	}
}
