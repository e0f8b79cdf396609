using System.Collections.Generic;
using UnityEngine;

// The base of every enemy and bounty. SetEnemyVars loads the sheet "Enemies/<sheet>" and the health
// from GameValues by the sheet's name without "Enemy" (EnemyRingo: "Ringo", Enemy3: "3"), scaled by
// the number of players and the difficulty, and again when the players change. anims hold pairs of
// frame and hold (steps): a hold of 1000 parks on the frame, frame 900 ends the animation in "idle",
// 902 parks on the frame before it. Shots (CheckShot), kicks, blasts and flames end in DoGetHurt; at
// no health the enemy dies: the kill goes to its killer (Game.AddKill) and a bounty drops the 1000
// reward, whose pickup ends the level. Bosses with their own fight (RingoRoadRage, UnholyGoalie) run
// FrameEvent themselves; the others get the plain fight of DoFrameEvent: a bounty waits for the
// players in entranceRect, shows its intro, then shoots its weapon at the closest player.
public class Enemy2 : Hurtable
{
	public const string PLAY = "play";
	private const int HitFlashFrames = 4;
	private const int RewardTime = 300;

	public bool animate;
	public int animFrame;
	public int animFrameNr;
	public Dictionary<string, int[]> anims;
	public int animTime;
	public string animVer;
	public bool audioLoop;
	public int BossCamCenterY;
	public BountyName bountyName;
	public Vector2 camPos;
	public int checkpointId = -1;
	public int dir = 1;
	public bool dontDie;
	public Easing easeX;
	public Easing easeY;
	public Vector2[] emoPos;
	public SpriteObject enemy;
	public EnemyHealthbar enemyHealthbar;
	public string enemyVersion;
	public Rect entranceRect;
	public Sprite[] frames;
	public GameValues gameValues;
	public int hurtCount;
	public int hurtNr;
	public int i;
	public string loopEndSound;
	public AudioSource loopSource;
	public Player player;
	public string playStatus;
	public Vector2 smoothCamPos;
	public float speedX;
	public int startHealth;
	public string status;
	public int time;
	public int toCamX;
	public int toCamY;
	public int toX;
	public Emoticon voice;
	public string voiceAddress;
	public float voiceTime;

	protected string hpName;
	protected string weapon;
	protected int fireRate = 90;
	protected int burst = 3;
	protected float speedY;
	protected bool noKill;
	protected string nextBoss;
	protected int fireTime;

	private bool isBoss;
	private Vector2 playerStart;
	private float healthModifier = 1f;
	private float hurtControl;
	private float hurtTaken;
	private int healthToAttack;
	private bool tellHealth = true;
	private int hitFlash;
	private bool markHidden;
	private int shownFrame = -1;
	private bool animParked;
	private int fireCount;
	private bool rewardGiven;
	private string subtitleKey;
	private AudioSource boostSource;
	private int bossTime;

	// inSheet names the sprite sheet, the voices ("Audio/Voices/<sheet>/": Intro, Hurt1..inHurtCount)
	// and, without "Enemy", the GameValues entry (inHpName when it differs). A boss gets a checkpoint
	// (its fight), a boss bar and its name inName, inHealthbarY above it; inArmour is the share of the
	// bar that is armour.
	public void SetEnemyVars(Main inMain, int inX, int inY, string inSheet, string inName, bool inBoss, int inHurtCount, int inHealthbarY, float inArmour, string inHpName = null)
	{
		SetGeneralVars(inMain, inX, inY);
		gameValues = main.gameValues;
		enemyVersion = inSheet;
		hpName = inHpName ?? (inSheet.StartsWith("Enemy") ? inSheet.Substring(5) : inSheet);
		voiceAddress = "Audio/Voices/" + inSheet + "/";
		frames = gfx.GetLevelGfx("Enemies/" + inSheet);
		anims = new Dictionary<string, int[]>();
		easeX = new Easing(0f);
		easeY = new Easing(0f);
		isBoss = inBoss;
		hurtCount = inHurtCount;
		isHostile = true;
		moveVersion = "Enemy";
		status = "idle";
		playStatus = "none";
		playerStart = new Vector2(inX, inY);
		enemy = new SpriteObject(main, inSheet, (frames.Length > 0) ? frames[0] : null, inX, inY, gfx.levelSprite.transform, "Enemies2", 0, 1f, 1f, false);
		voice = new Emoticon(main, this, game.hud.GetPortrait(hpName));
		SetEmoticonVars(0f, -inHealthbarY, frames.Length);
		enemyHealthbar = new EnemyHealthbar(main, inX, inY - inHealthbarY);
		enemyHealthbar.armor = inArmour;
		if (inBoss)
		{
			checkpointId = game.AddCheckpoint(this);
			// A boss fought again from its checkpoint after many deaths gets weaker.
			if (game.checkpointId == checkpointId)
			{
				healthModifier = gameValues.GetDynamicMultiplier(game.continueDeaths, game.continueTime);
			}
			bountyName = new BountyName(main, inName, inX, inY - (inHealthbarY + 10));
			snd.AddLevelClip("Intro" + enemyVersion, voiceAddress + "Intro");
			for (int n = 1; n <= hurtCount; n++)
			{
				snd.AddLevelClip("Hurt" + n + enemyVersion, voiceAddress + "Hurt" + n);
			}
		}
		startHealth = Mathf.RoundToInt(gameValues.GetEnemyHP(hpName) * healthModifier);
		health = startHealth;
	}

	// The most damage the enemy takes in inFrames steps is set by SetHealthToAttack (none: no limit).
	public void SetHurtControl(float inFrames)
	{
		hurtControl = inFrames;
	}

	public void SetHealthToAttack(int inVal)
	{
		healthToAttack = inVal;
		hurtTaken = 0f;
	}

	public void DoHurtControlFrameEvent()
	{
		if (hurtControl > 0f && healthToAttack > 0)
		{
			hurtTaken = Mathf.Max(0f, hurtTaken - healthToAttack / hurtControl);
		}
	}

	// Bosses tell the others their health (Game.SetBountyHurt "bounty") unless set off.
	public void SetTellEnemiesMyHealth(bool inVal)
	{
		tellHealth = inVal;
	}

	// The place of the voice mark over each of inCount frames, all at inX, inY to begin with.
	public void SetEmoticonVars(float inX, float inY, int inCount)
	{
		emoPos = new Vector2[inCount];
		for (int n = 0; n < inCount; n++)
		{
			emoPos[n] = new Vector2(inX, inY);
		}
	}

	/*
	 * ANIMATION
	 */

	public void SetAnim(string inName, bool inRestart = false)
	{
		int[] tAnim;
		if (!anims.TryGetValue(inName, out tAnim) || (inName == animVer && !inRestart))
		{
			return;
		}
		animVer = inName;
		animFrame = 0;
		animTime = 0;
		animParked = false;
		ShowFrame(tAnim[0]);
	}

	public void SetAnimAndStatus(string inName)
	{
		SetAnim(inName, true);
		playStatus = inName;
		time = 0;
	}

	public virtual void UpdateAnim()
	{
		int[] tAnim;
		if (!animate || animVer == null || !anims.TryGetValue(animVer, out tAnim))
		{
			return;
		}
		animTime++;
		if (!animParked && animTime > tAnim[animFrame + 1] && tAnim[animFrame + 1] < 1000)
		{
			animFrame += 2;
			animTime = 1;
			if (animFrame >= tAnim.Length)
			{
				animFrame = 0;
			}
			if (tAnim[animFrame] == 900)
			{
				animVer = null;
				SetAnim("idle");
				return;
			}
			if (tAnim[animFrame] == 902)
			{
				animFrame -= 2;
				animParked = true;
			}
		}
		ShowFrame(tAnim[animFrame]);
	}

	// The animation stands still on its last frame (a hold of 1000 or the end marker 902).
	private bool IsAnimParked()
	{
		int[] tAnim;
		if (animVer == null || !anims.TryGetValue(animVer, out tAnim))
		{
			return true;
		}
		return animParked || tAnim[animFrame + 1] >= 1000;
	}

	private void ShowFrame(int inFrame)
	{
		animFrameNr = inFrame;
		if (inFrame != shownFrame)
		{
			shownFrame = inFrame;
			enemy.SetSprite((inFrame >= 0 && inFrame < frames.Length) ? frames[inFrame] : null);
		}
		PlaceVoice();
	}

	// The voice mark follows the frame (emoPos); a line without the mark keeps it out of sight.
	private void PlaceVoice()
	{
		if (voice == null)
		{
			return;
		}
		if (markHidden || emoPos == null || animFrameNr < 0 || animFrameNr >= emoPos.Length)
		{
			voice.posX = -1000f;
			voice.posY = -1000f;
			return;
		}
		voice.posX = emoPos[animFrameNr].x;
		voice.posY = emoPos[animFrameNr].y;
	}

	// inMark true also turns the voice mark, which would show mirrored otherwise.
	public void SetDir(int inDir, bool inMark)
	{
		dir = (inDir < 0) ? -1 : 1;
		enemy.SetDir(dir, false);
		if (inMark && voice != null)
		{
			voice.SetDir(dir);
		}
	}

	public void SetPos(float inX, float inY)
	{
		x = inX;
		y = inY;
		enemy.SetPos(x, y - yOffset);
	}

	public void CheckHitFlash()
	{
		if (hitFlash > 0)
		{
			hitFlash--;
			if (hitFlash == 0)
			{
				gfx.SetNormalColor(enemy.renderer);
			}
		}
	}

	/*
	 * VOICE AND SOUND
	 */

	// A line (a level clip by key); the voice runs as long as the clip, with the mark over the head
	// when inMark, the portrait and inSubtitles. inPan sounds it from where the enemy is.
	public void PlayVoice(string inAudio, bool inMark = false, bool inPan = false, GameText.Subtitle[] inSubtitles = null)
	{
		snd.PlayLevelGameSound(inAudio, inPan ? x - game.GetPlayerCenterX() : 0f, 1f);
		AudioClip tClip;
		snd.levelClips.TryGetValue(inAudio, out tClip);
		markHidden = !inMark;
		voice.Start((tClip != null) ? Mathf.Max(1, (int)(tClip.length * 60f)) : 60, inSubtitles);
		PlaceVoice();
	}

	// inStart once, then inLoop until the owner stops it (loopSource) and plays loopEndSound.
	public void StartSoundLoop(string inStart, string inLoop, string inEnd)
	{
		snd.PlayLevelGameSound(inStart, x - game.GetPlayerCenterX(), 1f);
		if (loopSource != null)
		{
			snd.StopEnemyLoopInstant(loopSource);
		}
		loopSource = snd.StartEnemyLoop(inLoop, 1f, "level", 0f, null);
		loopEndSound = inEnd;
		audioLoop = true;
	}

	private void StopSoundLoop()
	{
		if (audioLoop)
		{
			snd.StopEnemyLoopInstant(loopSource);
			loopSource = null;
			audioLoop = false;
		}
	}

	// The rising sound while the boss bar fills in the intro.
	public void StartHealthBoostSound()
	{
		StopHealthBoostSound();
		boostSource = snd.StartEnemyLoop("Audio/Effects/Game/HealthBoost", 1f, "game", 0f, null);
	}

	public void StopHealthBoostSound()
	{
		if (boostSource != null)
		{
			snd.ReturnEnemyLoop(boostSource, true);
			boostSource = null;
		}
	}

	// A hurt line now and then (not within 3 s of the last, nor over another line).
	protected virtual void CommentHurt(string inVer, int inVal)
	{
		float tTime = Time.time * 1000f;
		if (hurtCount <= 0 || tTime <= voiceTime + 3000f)
		{
			return;
		}
		voiceTime = tTime;
		hurtNr++;
		if (!voice.IsPlaying())
		{
			PlayVoice("Hurt" + (hurtNr % hurtCount + 1) + enemyVersion, false, true, null);
		}
	}

	/*
	 * PLAYERS
	 */

	// The target is within inDistX beside and inDistY of the height y + inMidY; inSide 1 only in
	// front, -1 only behind, 0 either.
	public bool CheckCloseAttack(int inDistX, int inDistY, int inMidY, int inSide)
	{
		if (player == null || !player.InPlay(false, true))
		{
			return false;
		}
		if (inSide != 0 && Mathf.Sign(player.locX - x) != inSide * dir)
		{
			return false;
		}
		return Mathf.Abs(player.locX - x) < inDistX && Mathf.Abs(player.locY - (y + inMidY)) < inDistY;
	}

	// The middle of the target is within inDistX, inDistY of the point inX, inY.
	public bool CheckPlayerHit(float inX, float inY, float inDistX, float inDistY)
	{
		if (player == null || !player.InPlay())
		{
			return false;
		}
		return Mathf.Abs(player.locX - inX) < inDistX && Mathf.Abs(player.locY - 18f - inY) < inDistY;
	}

	/*
	 * HURT AND DYING
	 */

	protected override void DoHurtShot(int[] inHurtArray)
	{
		if (DoGetHurt("bullet", inHurtArray[0], inHurtArray[1]))
		{
			ReactToShot(inHurtArray);
		}
	}

	// What a hit shows: blood where the bullet struck.
	protected virtual void ReactToShot(int[] inHurtArray)
	{
		game.StartBlood(inHurtArray[2], inHurtArray[3], inHurtArray[1], inHurtArray[0], health);
	}

	// Called on each hurt that takes health.
	protected virtual void ReactFromHurt(string inVer, int inVal)
	{
	}

	protected override bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
	{
		if (health <= 0 || status == "dying" || status == "dead")
		{
			return false;
		}
		if (hurtControl > 0f && healthToAttack > 0)
		{
			inVal = Mathf.Min(inVal, Mathf.Max(0, Mathf.CeilToInt(healthToAttack - hurtTaken)));
			hurtTaken += inVal;
		}
		inVal = HurtArmour(inVal);
		health -= inVal;
		if (dontDie && health < 1)
		{
			health = 1;
		}
		hitFlash = HitFlashFrames;
		gfx.SetWhiteColor(enemy.renderer);
		UpdateHealthbar(true);
		if (isBoss && tellHealth)
		{
			game.SetBountyHurt("bounty", (float)health / startHealth);
		}
		ReactFromHurt(inVer, inVal);
		if (health <= 0)
		{
			health = 0;
			StartDying(inVer, inDir);
		}
		else
		{
			CommentHurt(inVer, inVal);
		}
		return true;
	}

	// Enemies with armour lose it before health (EnemyStand); the rest of the hit is returned.
	protected virtual int HurtArmour(int inVal)
	{
		return inVal;
	}

	protected virtual void UpdateHealthbar(bool inFlash)
	{
		if (isBoss)
		{
			enemyHealthbar.SetHealth((float)health / startHealth, inFlash);
		}
	}

	// inVer is the kind of the last hurt; a blast throws the body away from inDir's side.
	protected virtual void StartDying(string inVer, int inDir)
	{
		status = "dying";
		playStatus = "dying";
		time = 0;
		SetCanBeHurt(false);
		StopSoundLoop();
		if (inVer == "bomb")
		{
			speedX = ((inDir == 0) ? -dir : inDir) * 3f;
			speedY = -5f;
		}
		if (!noKill)
		{
			game.AddKill(killSource);
		}
		if (isBoss)
		{
			game.bountyDead = true;
			enemyHealthbar.SetHealth(0f, true);
		}
		SetAnim("dying", true);
	}

	// Each step of dying (time counts up, see FrameEvent): the dying animation, then a bounty drops
	// its reward; other enemies lie dead.
	protected virtual void DoDying()
	{
		CheckHitFlash();
		UpdateAnim();
		if (isBoss)
		{
			enemyHealthbar.BossFrameEvent();
			if (!rewardGiven && (IsAnimParked() || time >= RewardTime))
			{
				rewardGiven = true;
				BountyDead();
			}
		}
		else if (IsAnimParked() && speedY == 0f)
		{
			status = "dead";
		}
	}

	// The bounty is beaten: the 1000 reward flies out towards the players; taking it ends the level.
	// With nextBoss the screen fades and the level's boss part follows (see FrameEvent).
	private void BountyDead()
	{
		if (nextBoss != null)
		{
			main.GetFade().FadeIn(null, 40);
			bossTime = 1;
			return;
		}
		Player tPlayer = game.GetClosestPlayer(x, y, true);
		gfx.GetPickup("score", x, y - 30f, 4, "throw", 0, (tPlayer.locX < x) ? -1 : 1);
	}

	/*
	 * THE PLAIN FIGHT (enemies without their own FrameEvent)
	 */

	// After the fade to the boss part GoToBoss clears the level's objects, this one too; true keeps
	// the game's loop from taking it off the cleared list.
	public override bool FrameEvent()
	{
		if (bossTime > 0 && ++bossTime > 42)
		{
			bossTime = 0;
			gameValues.SetBossVersion(nextBoss);
			game.GoToBoss();
			return true;
		}
		return base.FrameEvent();
	}

	public override void DoFrameEvent()
	{
		if (status == "dying")
		{
			time++;
			DoFall();
			DoDying();
		}
		else if (status == "waitEntrance")
		{
			DoWaitEntrance();
		}
		else if (status == "intro")
		{
			DoIntro();
		}
		else if (status == PLAY)
		{
			DoFight();
		}
		else if (status == "idle")
		{
			DoIdle();
		}
		DoBurning();
	}

	// Standard enemies wait until a player comes in sight.
	protected virtual void DoIdle()
	{
		UpdateAnim();
		CheckShot();
	}

	protected virtual void DoFight()
	{
		time++;
		CheckHitFlash();
		DoHurtControlFrameEvent();
		player = game.GetClosestPlayer(x, y, true);
		if (player.InPlay(false, true))
		{
			int tDir = (player.locX < x) ? -1 : 1;
			if (tDir != dir)
			{
				SetDir(tDir, true);
			}
			// Too close: a kick that pushes the player away.
			if (time % 40 == 0 && CheckCloseAttack(24, 30, 0, 1))
			{
				snd.PlayPunch();
				player.SetHit(dir, 5f, -4f, gameValues.GetEnemyWeaponPower("pistol"), false);
			}
			fireTime--;
			if (fireTime <= 0 && CanSeePlayer())
			{
				FireWeapon();
			}
		}
		CheckShot();
		UpdateAnim();
		if (isBoss)
		{
			enemyHealthbar.BossFrameEvent();
		}
	}

	private bool CanSeePlayer()
	{
		return player.InPlay() && Mathf.Abs(player.locY - y) < 70f && Mathf.Abs(player.locX - x) < 360f;
	}

	// One shot of the weapon at chest height: its power from GameValues, a rocket when below 0.
	// Shots come in bursts, fireRate steps apart.
	private void FireWeapon()
	{
		int tPower = gameValues.GetEnemyWeaponPower(weapon);
		string tName = weapon.Split('_')[0];
		int tId = 1000 + Mathf.Max(0, gameValues.GetWeaponId(tName));
		float tX = x + 14f * dir;
		float tY = y - 26f;
		if (tPower < 0)
		{
			game.AddEnemyBullet(2, tX, tY, 8f * dir, 0f, dir, tId, -tPower);
		}
		else
		{
			game.AddEnemyBullet(7, tX, tY, 10f * dir, 0f, dir, tId, tPower);
		}
		game.effects.AddEffect("gunfire2", 2, tX, tY, 0f, 0f, dir, null, "Effects", 0);
		snd.PlayLevelGameSound(tName, x - game.GetPlayerCenterX(), 1f);
		SetAnim("shoot", true);
		fireCount++;
		fireTime = (fireCount % burst == 0) ? fireRate : 10;
	}

	// A thrown body flies and falls until it lands.
	private void DoFall()
	{
		if (speedX == 0f && speedY == 0f)
		{
			return;
		}
		x += speedX;
		y += speedY;
		speedY += 0.4f;
		if (speedY > 0f && game.IsLocGround((int)x, (int)y))
		{
			y = (int)y / game.tileSize * game.tileSize;
			speedX = 0f;
			speedY = 0f;
		}
		if (y > gfx.levelHeight + 100)
		{
			speedX = 0f;
			speedY = 0f;
		}
		enemy.SetPos(x, y - yOffset);
	}

	/*
	 * THE PLAIN BOUNTY
	 */

	// The bounty of area inArea, level inLevel (its name from GameText) standing on the ground below
	// inX, inY, shooting inWeapon. The fight starts when a player walks into the space from 220 before
	// it to the end of the level.
	protected void SetBounty(Main inMain, int inArea, int inLevel, int inX, int inY, string inSheet, string inWeapon, string inHpName = null)
	{
		inY = GroundBelow(inMain, inX, inY);
		SetEnemyVars(inMain, inX, inY, inSheet, inMain.gameText.bountyName[inArea - 1][inLevel - 1], true, 3, 60, 0f, inHpName);
		subtitleKey = "bounty" + inArea + "-" + inLevel;
		weapon = inWeapon;
		snd.AddLevelClipsFromId(weapon.Split('_')[0]);
		entranceRect = new Rect(inX - 220, inY - 300, gfx.levelWidth - (inX - 220), 360);
		SetTrigger((int)entranceRect.x, inY - 40);
		SetMargins(40, 80);
		playerStart = new Vector2(inX - 160, inY);
		anims.Add("idle", new int[] { 0, 20, 1, 20 });
		anims.Add("shoot", new int[] { 2, 4, 3, 6, 900, 1000 });
		anims.Add("dying", new int[] { 4, 30, 5, 30, 6, 1000 });
		SetHitSize(16, 16, 56, 0, true);
		animate = true;
		SetAnim("idle");
		SetDir(-1, true);
		SetPos(inX, inY);
		status = "waitEntrance";
	}

	private static int GroundBelow(Main inMain, int inX, int inY)
	{
		Game tGame = inMain.game;
		for (int tY = inY; tY < inMain.gfx.levelHeight; tY += tGame.tileSize)
		{
			if (tGame.IsLocGround(inX, tY))
			{
				return tY / tGame.tileSize * tGame.tileSize;
			}
		}
		return inY;
	}

	private void DoWaitEntrance()
	{
		enemy.SetActive(true);
		UpdateAnim();
		Player tPlayer = game.GetClosestPlayer(x, y, true);
		if (tPlayer.InPlay() && entranceRect.Contains(new Vector2(tPlayer.locX, tPlayer.locY)))
		{
			status = "intro";
			time = 0;
		}
	}

	// The cutscene: the game stops for everyone but the bounty, the fight becomes the checkpoint,
	// "bounty found", the name, the bar filling up and the bounty's line, then the fight.
	private void DoIntro()
	{
		time++;
		UpdateAnim();
		if (time == 1)
		{
			keepActive = true;
			game.PauseGame(this);
			game.StopEnemiesHuntMode();
			main.GetBlackbars().ShowBars();
			StartBossHealthbar(true);
			if (game.playerOnA)
			{
				game.player.SetFullHealth(false);
			}
			if (game.playerOnB)
			{
				game.playerB.SetFullHealth(false);
			}
			game.SetCheckpoint(checkpointId, true, true);
		}
		if (time == 20)
		{
			game.showMessage.Show("BountyFound", 0);
			snd.PlayMenuSound("BountyFound", 1f);
		}
		if (time == 60)
		{
			bountyName.StartMessage();
			PlayVoice("Intro" + enemyVersion, true, false, main.gameText.GetSubtitle(subtitleKey));
		}
		bountyName.FrameEvent();
		if (time > 90 && time <= 100)
		{
			enemyHealthbar.SetHealth(0f, false);
			enemyHealthbar.SetAlpha((time - 90) / 10f);
		}
		if (time == 100)
		{
			StartHealthBoostSound();
		}
		if (time > 100 && time <= 160 && (time - 100) % 3 == 0)
		{
			enemyHealthbar.SetPart((time - 100) / 60f, 20, true);
		}
		if (time == 160)
		{
			StopHealthBoostSound();
		}
		enemyHealthbar.BossFrameEvent();
		if (time == 170)
		{
			main.GetBlackbars().FadeOut(null, 30);
		}
		if (time == 200)
		{
			StartFight();
		}
	}

	private void StartFight()
	{
		game.UnPauseGame();
		bountyName.SetBossPos(false);
		enemyHealthbar.SetBossBarTop(false);
		enemyHealthbar.SetHealth((float)health / startHealth, false);
		game.timerActive = true;
		main.mainMenu.canChangePlayers = true;
		keepActive = true;
		SetCanBeHurt(true);
		status = PLAY;
		time = 0;
		fireTime = 60;
	}

	// A restart at the bounty's checkpoint: no intro, straight into the fight.
	public override void StartFromCheckpoint()
	{
		if (status != "waitEntrance")
		{
			return;
		}
		game.RemoveContinue();
		StartBossContinueHealthbar();
		StartFight();
	}

	// The bar and name for the cutscene (inIntro, shown by the intro) or straight in place.
	public void StartBossHealthbar(bool inIntro)
	{
		enemyHealthbar.StartBossBar(inIntro);
		bountyName.SetBossPos(inIntro);
	}

	public void StartBossContinueHealthbar()
	{
		StartBossHealthbar(false);
		bountyName.StartMessageInstant();
		enemyHealthbar.SetHealth((float)health / startHealth, false);
	}

	protected virtual Vector2 GetCamPos(bool inInstant = false)
	{
		return game.GetCamValues(1, 0f, 0f);
	}

	/*
	 * OBJECT
	 */

	// Players restarting at a boss's checkpoint stand at playerStart, facing it.
	public override float GetX()
	{
		return playerStart.x;
	}

	public override float GetY()
	{
		return playerStart.y;
	}

	public override int GetDir()
	{
		return (x < playerStart.x) ? -1 : 1;
	}

	public override void ActivateObject()
	{
		enemy.SetActive(true);
		if (isBoss)
		{
			game.SetBountyHurt("bounty", (float)health / startHealth);
		}
		else if (health > 0)
		{
			SetCanBeHurt(true);
		}
	}

	public override void InactivateObject()
	{
		SetCanBeHurt(false);
		enemy.SetActive(false);
	}

	// The health keeps its share when the number of players changes.
	public override void ChangedPlayerNumber(int inCount)
	{
		if (health <= 0)
		{
			return;
		}
		float tPart = (float)health / startHealth;
		startHealth = Mathf.RoundToInt(gameValues.GetEnemyHP(hpName, inCount == 2) * healthModifier);
		health = Mathf.Max(1, Mathf.RoundToInt(startHealth * tPart));
	}

	public override void PlayersDead()
	{
		fireTime = fireRate;
	}

	public override void Kill()
	{
		base.Kill();
		SetCanBeHurt(false);
		StopSoundLoop();
		StopHealthBoostSound();
		if (voice != null)
		{
			voice.Kill();
		}
		if (enemyHealthbar != null)
		{
			enemyHealthbar.Kill();
		}
		if (bountyName != null)
		{
			bountyName.Kill();
		}
		if (enemy != null)
		{
			enemy.Kill();
		}
	}
}
