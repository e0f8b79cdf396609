using UnityEngine;

// One player in a level. Game.GoPlayer runs it each step with the input: walk, jump (down through
// platforms with duck held), duck, slide (duck while running), dash, take cover (up at a hide spot
// beside a crate), conveyors and water; fall and scream tiles kill. Shoot and Throw take the fire
// keys (Shoot fires the weapon through Game.GoBullets and Shoot.GoShoot), SetHit and CheckBeHurt
// take damage, CheckShot polls the level's bullets. locX, locY is the point between the feet, y
// pointing down; tiles are 16 units.
// gameStatus: "play", "pause", "explosion" (blown through the air), "getbackup", "dead".
public class Player
{
	private const float WalkSpeed = 2f;
	private const float JumpSpeed = -8.5f;
	private const float Gravity = 0.4f;
	private const float MaxFall = 8f;
	private const float DashSpeed = 5f;
	private const int DashFrames = 14;
	private const int DashPause = 40;
	private const int SlideFrames = 24;
	private const int FlashFrames = 90;
	private const int HitFrames = 12;
	private const int ThrowPause = 20;
	private const int MainThrowCoolDown = 150;

	public string animCurrent = "stand";
	public bool autoControl;
	public Avatar avatar;
	public Character character;
	public bool dontRevive;
	public int flashing;
	public string gameStatus = "play";
	public bool goShoot;
	public bool goThrow;
	public int health;
	public int hideVal;
	public bool holdRemote;
	public bool kickOnly;
	public int kickTime;
	public float locX;
	public float locY;
	public int noHurt;
	public int playerDir = 1;
	public int playerNr;
	public int playerShootTime;
	public float speedX;
	public int startHealth;
	public float startX;
	public float startY;
	public int swapWeaponAmmo;
	public int swapWeaponId;
	public float tempX;
	public float tempY;
	public int throwAmmo;
	public int throwId;
	public bool throwManualShot = true;
	public int weaponAmmo;
	public bool weaponAutomatic;
	public int weaponId;
	public int weaponPower;
	public int weaponRate;
	public int weaponReloadTime;
	public int weaponWidth;
	public int burstCount;
	public bool shootLow;

	private Main main;
	private Game game;
	private Snd snd;
	private float speedY;
	private bool onGround;
	private bool objectGround;
	private bool jumpHeld;
	private bool dashHeld;
	private int dropTime;
	private bool ducking;
	private int slideTime;
	private int dashTime;
	private int dashPause;
	private int hitTime;
	private bool inCover;
	private bool inWater;
	private int statusTime;
	private bool deadFall;
	private string pausedStatus;
	private bool victory;
	private bool reviving;
	private int throwCoolTime;
	private int throwCoolDown;
	private ThrowableObject remote;
	private float camDirVal;
	private float camGroundY;
	private int pickupFlash;
	private int bzzTime;
	private int bzzVer;
	private int voiceDelay;
	private string voiceCategory;
	private string voiceName;

	public Player(Main inMain, int inNr)
	{
		main = inMain;
		game = main.game;
		snd = main.snd;
		playerNr = inNr;
		character = (inNr == 1) ? main.gameData.player1Character : main.gameData.player2Character;
		startHealth = game.hud.GetMaxHp();
		health = startHealth;
		avatar = new Avatar(main, this);
		game.StartInitPlayer(this);
	}

	// inX, inY 0 puts the player at the level start (player two a little behind).
	public void InitLevel(float inX, float inY, bool inRevived = false, bool inIsB = false)
	{
		if (inX == 0f && inY == 0f)
		{
			inX = game.level.startX - ((playerNr == 2) ? 15f : 0f);
			inY = game.level.startY;
		}
		startX = inX;
		startY = inY;
		ResetGame();
		if (inRevived)
		{
			// A revived player gets up with half the health.
			health = Mathf.Max(1, startHealth / 2);
			gameStatus = "getbackup";
			statusTime = 0;
		}
		game.hud.ShowHealth(playerNr, health);
		MoveToPoint(inX, inY, 1);
	}

	// Back to a fresh start of play: full health, the main gun and the main throwable.
	public void ResetGame()
	{
		gameStatus = "play";
		health = startHealth;
		dontRevive = false;
		flashing = 0;
		noHurt = 0;
		hideVal = 0;
		kickOnly = false;
		goShoot = false;
		goThrow = false;
		holdRemote = false;
		remote = null;
		victory = false;
		reviving = false;
		inCover = false;
		ducking = false;
		slideTime = 0;
		dashTime = 0;
		dashPause = 0;
		hitTime = 0;
		playerShootTime = 0;
		weaponReloadTime = 0;
		swapWeaponId = 0;
		swapWeaponAmmo = 0;
		bzzTime = 0;
		pickupFlash = 0;
		voiceDelay = 0;
		speedX = 0f;
		speedY = 0f;
		game.SetWeapon(this, "maingun", -1, false);
		SetMainThrowable();
		avatar.SetVisible(true);
		avatar.SetNormalColor();
	}

	public void Kill()
	{
		TriggerRemote(true);
		avatar.Kill();
		gameStatus = "dead";
	}

	/*
	 * MOVEMENT
	 */

	public void GoPlayer(int goX, int goJump, int inLimitX, int goDuck, bool goDash)
	{
		tempX = locX;
		tempY = locY;
		Timers();
		if (gameStatus == "pause")
		{
			AnimPlayer();
			return;
		}
		if (gameStatus == "dead")
		{
			GoDead();
			// GoDead may end the game over for this player, which removes and kills it.
			if (playerNr == 1 ? game.playerOnA : game.playerOnB)
			{
				AnimPlayer();
			}
			return;
		}
		if (gameStatus == "explosion" || gameStatus == "getbackup")
		{
			GoDown();
			AnimPlayer();
			return;
		}
		if (autoControl)
		{
			// Runs to the right on its own, jumping what stops it and firing (a developer's test run).
			goX = 1;
			goJump = (Mathf.Abs(speedX) < 0.1f || speedY < 0f) ? 1 : 0;
			goShoot = true;
		}
		bool tJumpPress = goJump == 1 && !jumpHeld;
		jumpHeld = goJump == 1;
		bool tDashPress = goDash && !dashHeld;
		dashHeld = goDash;
		int tMove = (inLimitX != 0 && goX == inLimitX) ? 0 : goX;
		if (hitTime > 0 || kickOnly || victory)
		{
			tMove = 0;
			tJumpPress = false;
			tDashPress = false;
			goDuck = 0;
		}
		bool tSupported = onGround;
		if (tMove != 0 && slideTime == 0 && dashTime == 0)
		{
			playerDir = tMove;
		}

		// Duck and slide: duck while running slides on.
		bool tWasDucking = ducking;
		ducking = tSupported && goDuck == 1 && dashTime == 0;
		if (ducking && !tWasDucking && slideTime == 0 && tMove != 0 && Mathf.Abs(speedX) > WalkSpeed * 0.8f)
		{
			slideTime = SlideFrames;
			speedX = playerDir * 4f;
			game.AddSlideEffect((int)locX, (int)locY, playerDir);
			snd.PlayGameSound("Slide");
		}
		if (!ducking)
		{
			slideTime = 0;
		}
		CheckCover(tSupported && goDuck == -1 && tMove == 0 && slideTime == 0);

		if (tDashPress && dashPause == 0 && !ducking && !inCover)
		{
			dashTime = DashFrames;
			dashPause = DashPause;
			snd.PlayGameSound("Dash");
			game.AddLandEffect((int)locX - playerDir * 8, (int)locY, playerDir, false, true);
		}

		// Horizontal speed.
		float tWalk = inWater ? WalkSpeed * 0.6f : WalkSpeed;
		if (dashTime > 0)
		{
			dashTime--;
			speedX = playerDir * DashSpeed;
		}
		else if (slideTime > 0)
		{
			slideTime--;
			speedX = playerDir * Mathf.Max(0f, Mathf.Abs(speedX) - 0.15f);
		}
		else if (hitTime > 0)
		{
			speedX *= tSupported ? 0.8f : 0.98f;
		}
		else if (ducking || inCover)
		{
			speedX = game.SmoothTo(speedX, 0f, 2f);
		}
		else
		{
			speedX = game.SmoothTo(speedX, tMove * tWalk, tSupported ? 3f : 6f);
		}

		// Jump, or drop through a platform with duck held.
		if (tJumpPress && tSupported)
		{
			if (goDuck == 1 && CanDropThrough())
			{
				dropTime = 12;
			}
			else
			{
				speedY = inWater ? JumpSpeed * 0.7f : JumpSpeed;
				snd.PlayGameSound("Jump");
			}
			onGround = false;
			ducking = false;
			slideTime = 0;
			LeaveCover();
		}
		else if (onGround && !objectGround && !IsTileGround(locX, locY))
		{
			onGround = false;
		}
		// Letting go of jump early ends the rise.
		if (!jumpHeld && speedY < -2f)
		{
			speedY = -2f;
		}
		MoveX(speedX + ((onGround && dashTime == 0) ? game.GetTileMoving(locX, locY + 4f) : 0));
		MoveY();
		objectGround = false;
		game.CheckMoveObjects(tempX, tempY, locX, locY, this);
		CheckTiles();
		CheckShot();
		UpdateCamera();
		AnimPlayer();
	}

	private void Timers()
	{
		if (flashing > 0)
		{
			flashing--;
			if (flashing == 0)
			{
				avatar.SetNormalColor();
			}
		}
		if (noHurt > 0)
		{
			noHurt--;
		}
		if (hitTime > 0)
		{
			hitTime--;
			if (hitTime == 0 && flashing > 0)
			{
				avatar.SetNormalColor();
			}
		}
		if (dashPause > 0)
		{
			dashPause--;
		}
		if (dropTime > 0)
		{
			dropTime--;
		}
		if (throwCoolTime > 0)
		{
			throwCoolTime--;
			if (throwCoolDown > 0)
			{
				game.hud.SetCoolDown(playerNr, (float)throwCoolTime / throwCoolDown);
			}
		}
		if (pickupFlash > 0)
		{
			pickupFlash--;
			if (pickupFlash == 0)
			{
				avatar.SetNormalColor();
			}
		}
		if (bzzTime > 0)
		{
			bzzTime--;
			avatar.SetBzz(bzzTime > 0, bzzVer);
		}
		if (voiceDelay > 0)
		{
			voiceDelay--;
			if (voiceDelay == 0)
			{
				snd.PlayPlayerLevelClip(this, voiceCategory, false, true, true, voiceName);
			}
		}
	}

	// Cover at a hide spot beside an object: hideVal 3 lets most shots pass over.
	private void CheckCover(bool inWant)
	{
		if (inWant)
		{
			int[] tSpot = game.CheckHidePosition((int)locX, (int)locY);
			if (tSpot != null)
			{
				if (!inCover)
				{
					inCover = true;
					hideVal = 3;
					// Kind 1 hides left of the object, kind 2 right of it: face the object.
					if (tSpot[2] == 1)
					{
						playerDir = 1;
					}
					else if (tSpot[2] == 2)
					{
						playerDir = -1;
					}
					animCurrent = "cover";
					game.checkCoverLocZ(playerNr);
				}
				return;
			}
		}
		LeaveCover();
		hideVal = ducking ? 1 : 0;
	}

	private void LeaveCover()
	{
		if (!inCover)
		{
			return;
		}
		inCover = false;
		hideVal = 0;
		animCurrent = "stand";
		game.checkCoverLocZ(playerNr);
	}

	// The level's bullets (group 3 of Game.CheckGotShot) hurt the player they reach. The box is the
	// body, 18 wide and 36 tall (CheckGotShot adds the bullet's travel of one step); ducking, sliding
	// and reviving lower its top to the feet, and cover and the blink after a hit let shots pass.
	private void CheckShot()
	{
		if (game.gameStatus != "play" || flashing > 0 || PlayerInCover())
		{
			return;
		}
		float tTop = (IsDucking() || IsSliding() || IsReviving()) ? locY - 4f : locY - 36f;
		int[] tShot = game.CheckGotShot(3, locX - 9f, locX + 9f, tTop, locY, false);
		if (tShot == null || tShot[0] <= 0)
		{
			return;
		}
		if (tShot[7] != 19)
		{
			game.KillBullet(tShot[4]);
		}
		SetHit(tShot[1], 2f, 0f, tShot[0], false);
	}

	private bool CanDropThrough()
	{
		int tMaterial = game.GetTileMaterial((int)locX / game.tileSize, (int)(locY + 4f) / game.tileSize);
		return (tMaterial == 1 || tMaterial == 98) && !objectGround;
	}

	private bool IsTileGround(float inX, float inY)
	{
		return game.IsLocGround((int)inX, (int)inY + 4, true);
	}

	private void MoveX(float inMove)
	{
		if (inMove == 0f)
		{
			return;
		}
		float tX = locX + inMove;
		int tDir = (inMove > 0f) ? 1 : -1;
		bool tBlocked = game.IsLocWall(tX + tDir * 7, locY - 4f) || game.IsLocWall(tX + tDir * 7, locY - 20f) || (!ducking && game.IsLocWall(tX + tDir * 7, locY - 34f));
		if (!tBlocked)
		{
			// Crates and other move objects stop the player at their side (standing on one is fine).
			Rect tRect = game.GetMoveObjectRect(tX + tDir * 4, locY - 2f);
			if (tRect != game.nullRect && !tRect.Contains(new Vector2(locX, locY - 2f)))
			{
				tBlocked = true;
				if (slideTime > 0)
				{
					game.PlayerSlideToCover(this, locX, locY);
				}
			}
		}
		if (tBlocked)
		{
			speedX = 0f;
			slideTime = 0;
			return;
		}
		float tRight = game.level.tileLengthX * game.tileSize - 8f;
		locX = Mathf.Clamp(tX, 8f, tRight);
	}

	private void MoveY()
	{
		if (onGround)
		{
			speedY = 0f;
			return;
		}
		speedY = Mathf.Min(speedY + (inWater ? Gravity * 0.5f : Gravity), inWater ? MaxFall * 0.4f : MaxFall);
		float tY = locY + speedY;
		if (speedY < 0f)
		{
			if (game.IsLocWall(locX, tY - 36f))
			{
				speedY = 0f;
				return;
			}
			locY = tY;
			return;
		}
		// Falling: land on the first ground tile whose top the feet pass.
		int tSize = game.tileSize;
		for (int tRow = Mathf.CeilToInt(locY / tSize); tRow * tSize <= tY; tRow++)
		{
			if (dropTime > 0 && tRow * tSize <= tempY + tSize)
			{
				continue;
			}
			if (game.IsLocGround((int)locX, tRow * tSize, true))
			{
				Land(tRow * tSize);
				return;
			}
		}
		locY = tY;
	}

	private void Land(float inY)
	{
		if (speedY > 5f)
		{
			game.AddLandEffect((int)locX, (int)inY, playerDir);
			snd.PlayGameSound("Land");
		}
		locY = inY;
		speedY = 0f;
		onGround = true;
		camGroundY = locY;
	}

	// Death tiles, water and the bottom of the level.
	private void CheckTiles()
	{
		inWater = game.IsLocWater(locX, locY - 8f);
		int tMaterial = game.GetTileMaterial((int)locX / game.tileSize, (int)(locY - 4f) / game.tileSize);
		if (game.IsScreamMaterial(tMaterial))
		{
			snd.PlayGameSound("Scream");
			Die(true);
		}
		else if (game.IsFallMaterial(tMaterial) || locY > main.gfx.levelHeight + 40)
		{
			Die(true);
		}
	}

	// Blown through the air by an explosion, then lying down a moment and getting up.
	private void GoDown()
	{
		statusTime++;
		if (gameStatus == "getbackup")
		{
			if (statusTime >= 40)
			{
				gameStatus = "play";
				noHurt = 30;
			}
			return;
		}
		if (onGround && statusTime > 5)
		{
			gameStatus = "getbackup";
			statusTime = 0;
			speedX = 0f;
			return;
		}
		onGround = false;
		speedX *= 0.98f;
		MoveX(speedX);
		MoveY();
		objectGround = false;
		game.CheckMoveObjects(tempX, tempY, locX, locY, this);
		if (game.IsLocDyingMaterial((int)locX, (int)locY - 4) || locY > main.gfx.levelHeight + 40)
		{
			Die(true);
		}
		UpdateCamera();
	}

	private void GoDead()
	{
		statusTime++;
		if (deadFall || !onGround)
		{
			speedY = Mathf.Min(speedY + Gravity, MaxFall);
			locY += speedY;
			if (!deadFall && IsTileGround(locX, locY))
			{
				locY = (int)(locY / game.tileSize) * game.tileSize;
				onGround = true;
			}
		}
		if (statusTime == (deadFall ? 40 : 60))
		{
			game.CheckGameOver(deadFall);
		}
	}

	private void Die(bool inFall)
	{
		if (gameStatus == "dead")
		{
			return;
		}
		if (main.gameData.godMode && !inFall)
		{
			health = 1;
			return;
		}
		TriggerRemote(true);
		LeaveCover();
		gameStatus = "dead";
		health = 0;
		deadFall = inFall;
		dontRevive = inFall;
		statusTime = 0;
		kickOnly = false;
		speedX = 0f;
		game.hud.ShowHealth(playerNr, 0);
		snd.PlayGameSound("PlayerDie");
		if (!inFall)
		{
			game.StartBlood(locX, locY - 20f, -playerDir, 100);
		}
	}

	// Moving objects (crates, walls) set the player's place; a type means standing on the object.
	public void MovePlayer(float inX, float inY, float inSpeedX = 0f, float inSpeedY = 0f, string inType = null)
	{
		locX = inX + inSpeedX;
		locY = inY + inSpeedY;
		if (inType != null)
		{
			if (!onGround && speedY > 5f)
			{
				snd.PlayGameSound("Land");
			}
			onGround = true;
			objectGround = true;
			speedY = 0f;
			camGroundY = locY;
		}
		avatar.UpdatePos();
	}

	public void MoveToPoint(float inX, float inY, int inDir)
	{
		locX = inX;
		locY = inY;
		tempX = inX;
		tempY = inY;
		playerDir = inDir;
		speedX = 0f;
		speedY = 0f;
		// The first step lands the player on the ground below (the tiles may not be in place yet).
		onGround = false;
		camGroundY = inY;
		camDirVal = inDir * 32 * main.gfx.myRes;
		AnimPlayer();
	}

	public void MovePausedPlayerToPoint(float inX, float inY, int inDir)
	{
		MoveToPoint(inX, inY, inDir);
	}

	// At a checkpoint the surgery vehicle sets the player down: lying at the spot, then getting up.
	public void StartWaitSurgeryVehicle(float inX, float inY)
	{
		MoveToPoint(inX, inY, 1);
		gameStatus = "getbackup";
		statusTime = -50;
	}

	public void SetPlayerDir(int inDir, bool inInstant)
	{
		playerDir = inDir;
		if (inInstant)
		{
			camDirVal = inDir * 32 * main.gfx.myRes;
			AnimPlayer();
		}
	}

	public void Pause()
	{
		if (gameStatus == "pause")
		{
			return;
		}
		pausedStatus = gameStatus;
		gameStatus = "pause";
		goShoot = false;
		kickOnly = false;
		speedX = 0f;
	}

	public void UnPause()
	{
		if (gameStatus != "pause")
		{
			return;
		}
		gameStatus = (pausedStatus == "dead") ? "dead" : "play";
	}

	/*
	 * STATE
	 */

	// inNoFlash: not while flashing from a hit; inPaused: a paused player counts as in play.
	public bool InPlay(bool inNoFlash = false, bool inPaused = false)
	{
		if (gameStatus != "play" && !(inPaused && gameStatus == "pause"))
		{
			return false;
		}
		return !inNoFlash || flashing == 0;
	}

	// inRecover also counts the pause after a dash.
	public bool IsDashing(bool inRecover)
	{
		return dashTime > 0 || (inRecover && dashPause > DashPause - DashFrames - 10);
	}

	public bool IsDucking()
	{
		return ducking && slideTime == 0;
	}

	public bool IsSliding()
	{
		return slideTime > 0;
	}

	public bool IsReviving()
	{
		return reviving;
	}

	// Held action beside a fallen partner (ActionButton); RevivePlayer reads it.
	public void SetReviving(bool inVal)
	{
		reviving = inVal;
	}

	public bool PlayerInCover()
	{
		return inCover;
	}

	/*
	 * CAMERA
	 */

	private void UpdateCamera()
	{
		camDirVal = game.SmoothTo(camDirVal, playerDir * 32 * main.gfx.myRes, 40f);
		if (onGround)
		{
			camGroundY = locY;
		}
		else if (locY > camGroundY || locY < camGroundY - 64f)
		{
			camGroundY = game.SmoothTo(camGroundY, locY, 6f);
		}
	}

	// The look-ahead in the facing direction, in screen pixels.
	public float CameraDir()
	{
		return camDirVal;
	}

	// Camera x (screen pixels) that puts the player at inCenterX.
	public float GetToCamX(int inCenterX, int inUsePlayerDir)
	{
		return (locX - inCenterX) * main.gfx.myRes + camDirVal * inUsePlayerDir;
	}

	// The height the camera follows: the ground the player last stood on, unless far above it.
	public float GetCamY(float inLimit)
	{
		return Mathf.Min(camGroundY, inLimit);
	}

	/*
	 * ANIMATION
	 */

	public void AnimPlayer()
	{
		if (gameStatus == "dead")
		{
			animCurrent = "dead";
		}
		else if (gameStatus == "explosion")
		{
			animCurrent = "explosion";
		}
		else if (gameStatus == "getbackup")
		{
			animCurrent = "getbackup";
		}
		else if (kickOnly)
		{
			animCurrent = "kick";
		}
		else if (victory)
		{
			animCurrent = "victory";
		}
		else if (inCover)
		{
			animCurrent = "cover";
		}
		else if (dashTime > 0)
		{
			animCurrent = "dash";
		}
		else if (slideTime > 0)
		{
			animCurrent = "slide";
		}
		else if (ducking)
		{
			animCurrent = "duck";
		}
		else if (!onGround)
		{
			animCurrent = (speedY < 0f) ? "jump" : "fall";
		}
		else if (animCurrent != "melee" || playerShootTime == 0)
		{
			animCurrent = (Mathf.Abs(speedX) > 0.3f) ? "run" : "stand";
		}
		avatar.Animate(animCurrent);
	}

	public void TryStartVictoryAnim()
	{
		if (InPlay() && onGround)
		{
			victory = true;
			LeaveCover();
			AnimPlayer();
		}
	}

	public void StopFlash()
	{
		flashing = 0;
		pickupFlash = 0;
		avatar.SetNormalColor();
		game.hud.StopFlash(playerNr);
	}

	public void ShowPickup()
	{
		pickupFlash = 10;
		avatar.SetPickupColor();
	}

	public void ShowPickupContinue()
	{
		ShowPickup();
		game.hud.FlashContinue();
	}

	public void ApplyEffectBzz(int inTime, int inVer)
	{
		bzzTime = inTime;
		bzzVer = inVer;
		avatar.SetBzz(true, inVer);
	}

	// A voice line after inDelay frames (inCategory as Snd.PlayPlayerLevelClip, inName the clip).
	public void StartVoiceDelayed(string inCategory, string inName, int inDelay, bool inForce, float inVolume, float inChance)
	{
		if (!inForce && Random.value > inChance)
		{
			return;
		}
		voiceCategory = inCategory;
		voiceName = inName;
		voiceDelay = Mathf.Max(1, inDelay);
	}

	/*
	 * HEALTH
	 */

	public void SetHealth(int inHealth)
	{
		health = Mathf.Clamp(inHealth, 1, startHealth);
		game.hud.SetHealth(playerNr, health);
	}

	public void SetFullHealth(bool inShow)
	{
		AddHealth(startHealth, inShow);
	}

	public void AddHealth(int inVal, bool inShow)
	{
		health = Mathf.Min(health + inVal, startHealth);
		if (inShow)
		{
			game.hud.ShowAddHealth(playerNr, health);
		}
		else
		{
			game.hud.SetHealth(playerNr, health);
		}
	}

	// A hit pushes the player by inSpeedX, inSpeedY away in inDir and, with inHurt above 0, takes one
	// health (blinking a while after, unless inAlwaysHurt). inExplosion throws the player down.
	public void SetHit(int inDir, float inSpeedX, float inSpeedY, int inHurt, bool inAlwaysHurt, int inHurtSource = 3, bool inExplosion = false)
	{
		if (gameStatus == "dead" || gameStatus == "pause" || gameStatus == "explosion")
		{
			return;
		}
		if (!inAlwaysHurt && (flashing > 0 || noHurt > 0 || gameStatus == "getbackup"))
		{
			return;
		}
		LeaveCover();
		kickOnly = false;
		slideTime = 0;
		dashTime = 0;
		speedX = inDir * inSpeedX;
		if (inSpeedY < 0f)
		{
			speedY = inSpeedY;
			onGround = false;
		}
		hitTime = HitFrames;
		if (inHurt > 0)
		{
			if (!main.gameData.godMode)
			{
				health--;
			}
			flashing = FlashFrames;
			avatar.SetHitColor();
			game.hud.ShowRemoveHealth(playerNr, Mathf.Max(0, health));
			game.StartBlood(locX, locY - 20f, inDir, inHurt);
			snd.PlayGameSound("PlayerHurt");
			if (health == 1)
			{
				game.hud.FlashCritical(playerNr);
			}
		}
		if (health <= 0)
		{
			Die(false);
			return;
		}
		if (inExplosion)
		{
			gameStatus = "explosion";
			statusTime = 0;
			onGround = false;
		}
	}

	// Explosions, enemy fire and flames reach the player; the players' own blasts and fires do not,
	// unless they always hurt (a barrel going off).
	public bool CheckBeHurt(Hurt.Standard inHurt)
	{
		if (gameStatus == "dead")
		{
			return false;
		}
		bool tOwn = (inHurt.source == 1 || inHurt.source == 2) && !inHurt.alwaysHurt;
		int tDir = (inHurt.x < locX) ? 1 : -1;
		if (inHurt is Hurt.Bomb)
		{
			Hurt.Bomb tBomb = (Hurt.Bomb)inHurt;
			float tDist = Vector2.Distance(new Vector2(locX, locY - 18f), new Vector2(tBomb.x, tBomb.y));
			if (tOwn || tDist >= tBomb.range * 0.6f)
			{
				return false;
			}
			SetHit(tDir, 3f, -5f, Mathf.CeilToInt(tBomb.damage), tBomb.alwaysHurt, tBomb.source, true);
			return true;
		}
		if (inHurt is Hurt.Laser)
		{
			Hurt.Laser tLaser = (Hurt.Laser)inHurt;
			if (tOwn || locX < tLaser.minX || locX > tLaser.maxX || tLaser.y < locY - 36f || tLaser.y > locY)
			{
				return false;
			}
			SetHit(tDir, 2f, -3f, tLaser.damage, false, tLaser.source);
			return true;
		}
		if (inHurt is Hurt.Melee || inHurt is Hurt.Throwable)
		{
			return false;
		}
		if (inHurt.type == "checkhit")
		{
			return game.CheckPointCollidePlayer(this, inHurt.x, inHurt.y);
		}
		if (inHurt.type == "fire" || inHurt.type == "flame")
		{
			if (tOwn || Mathf.Abs(inHurt.x - locX) > 12f || inHurt.y < locY - 36f || inHurt.y > locY + 8f)
			{
				return false;
			}
			SetHit(tDir, 2f, -3f, 1, inHurt.alwaysHurt, inHurt.source);
			return true;
		}
		return false;
	}

	// Damage of the player's melee hit: only a melee weapon's swing (Shoot.Swing) names the player.
	public int GetMeleeHitEnemy()
	{
		return weaponPower;
	}

	/*
	 * WEAPONS
	 */

	public void SetWeapon(int inWeaponId, int inAmmo, int inRate, bool inAutomatic, int inPower, int inWidth, int inMaxAmmo, bool inReset)
	{
		weaponId = inWeaponId;
		weaponAmmo = inAmmo;
		weaponRate = inRate;
		weaponAutomatic = inAutomatic;
		weaponPower = inPower;
		weaponWidth = inWidth;
		if (inReset)
		{
			weaponReloadTime = 0;
			playerShootTime = Mathf.Min(playerShootTime, inRate);
			burstCount = 0;
		}
	}

	public void SetReloading(int inVal)
	{
		weaponReloadTime = inVal;
	}

	// Fire is held: Game.GoBullets fires through Shoot.GoShoot; with duck held on the ground the shot
	// goes low.
	public void Shoot(int inDuck)
	{
		if (gameStatus != "play" || hitTime > 0 || dashTime > 0 || slideTime > 0 || victory)
		{
			return;
		}
		goShoot = true;
		shootLow = inDuck == 1 && onGround;
	}

	public void ReleaseShootKey()
	{
		burstCount = 0;
	}

	public void StopAutoFire()
	{
		goShoot = false;
		burstCount = 0;
		playerShootTime = Mathf.Max(playerShootTime, 8);
	}

	public void CancelSpecialWeaponFire()
	{
		goShoot = false;
		kickOnly = false;
		burstCount = 0;
		snd.StopWeaponLoops();
	}

	public void SetThrowable(int inThrowId, int inThrowAmmo, int inCoolDown)
	{
		if (inThrowId != throwId)
		{
			TriggerRemote(true);
		}
		throwId = inThrowId;
		throwAmmo = inThrowAmmo;
		throwCoolDown = inCoolDown;
		throwCoolTime = 0;
	}

	// Each hunter's own throwable: no ammo count, a pause between throws.
	public void SetMainThrowable()
	{
		game.SetThrowable(this, GetMainThrowName(), -1, false, MainThrowCoolDown);
	}

	private string GetMainThrowName()
	{
		if (character == Character.SawJaw)
		{
			return "tomahawk";
		}
		if (character == Character.MowMan)
		{
			return "boomerang";
		}
		return "knife";
	}

	// Throw is held: one throw per press. A C4 out in the level goes off on the next press.
	public bool Throw()
	{
		if (!throwManualShot || !InPlay() || hitTime > 0 || victory)
		{
			return false;
		}
		if (holdRemote)
		{
			throwManualShot = false;
			TriggerRemote(false);
			return true;
		}
		if (throwId < 1 || throwAmmo == 0 || throwCoolTime > 0)
		{
			return false;
		}
		throwManualShot = false;
		goThrow = true;
		LeaveCover();
		string tName = game.GetThrowName(throwId);
		ThrowableObject tThrow = new ThrowableObject(main, this, tName);
		tThrow.Start(locX + playerDir * 8, locY - (ducking ? 14f : 24f), playerDir, ducking);
		if (throwId == 4)
		{
			remote = tThrow;
			holdRemote = true;
		}
		snd.PlayGameSound("Throw");
		throwCoolTime = (throwCoolDown > 0) ? throwCoolDown : ThrowPause;
		if (throwAmmo > 0 && !main.gameData.unlimitedAmmo)
		{
			throwAmmo--;
			game.hud.ShowThrowAmmo(playerNr, throwAmmo);
			if (throwAmmo == 0 && !holdRemote)
			{
				SetMainThrowable();
			}
		}
		return true;
	}

	// Sets off the C4 out in the level; inDrop when it goes off because the player lets it go.
	public void TriggerRemote(bool inDrop)
	{
		if (!holdRemote)
		{
			return;
		}
		holdRemote = false;
		ThrowableObject tRemote = remote;
		remote = null;
		if (tRemote != null)
		{
			tRemote.Detonate();
		}
		if (!inDrop && throwAmmo == 0)
		{
			SetMainThrowable();
		}
	}
}
