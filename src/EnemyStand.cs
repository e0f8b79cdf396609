using System.Collections.Generic;
using UnityEngine;

// The standard enemy, placed by the level data: enemy inVer (sheet "Enemies/Enemy<ver>", its health,
// armour and bounty in GameValues by that number), facing inDir, with inWeapon (GameValues' enemy
// weapon power), shooting every inRate steps. It stands until a player comes in sight, then turns
// to the closest player and shoots. Its death counts a kill for its killer and drops its bounty (a
// score item); on easy it may drop a medkit.
public class EnemyStand : Enemy2
{
	private const int SightX = 300;
	private const int SightY = 80;
	private const int BarFrames = 90;

	private int armour;
	private int startArmour;
	private int barTime;

	public EnemyStand(Main inMain, int inX, int inY, int inVer, int inDir, string inWeapon, int inRate)
		: this(inMain, inX, inY, "Enemy" + inVer, null, inDir, inWeapon, inRate)
	{
	}

	// An enemy of its own sheet and GameValues entry (inHpName) that fights as the standard one.
	protected EnemyStand(Main inMain, int inX, int inY, string inSheet, string inHpName, int inDir, string inWeapon, int inRate)
	{
		SetEnemyVars(inMain, inX, inY, inSheet, null, false, 0, 44, 0f, inHpName);
		try
		{
			armour = gameValues.GetEnemyArmor(hpName);
		}
		catch (KeyNotFoundException)
		{
			armour = 0;
		}
		startArmour = armour;
		weapon = inWeapon;
		fireRate = (inRate > 0) ? inRate : 60;
		burst = 1;
		snd.AddLevelClipsFromId(weapon.Split('_')[0]);
		anims.Add("idle", new int[] { 0, 1000 });
		anims.Add("shoot", new int[] { 1, 4, 2, 8, 900, 1000 });
		anims.Add("dying", new int[] { 3, 8, 4, 8, 5, 1000 });
		animate = true;
		SetAnim("idle");
		SetHitSize(9, 9, 40, 0, true);
		SetMargins(20, 40);
		SetDir(inDir, true);
		SetPos(inX, inY);
	}

	// Straight into the fight (an enemy that appears in a scene).
	public void StartEnemy()
	{
		ActivateObject();
		StartPlay();
	}

	// Dies at once, thrown by inSpeedX, inSpeedY, by a hurt of kind inVer; inNoKill: nobody's kill.
	public void StartEnemyDying(int inSpeedX, int inSpeedY, string inVer, bool inNoKill)
	{
		noKill = inNoKill;
		health = 0;
		StartDying(inVer, 0);
		speedX = inSpeedX;
		speedY = inSpeedY;
	}

	// Blown to pieces (gore on): the bits fly inDir with inForce hundredths of speed; no body stays.
	public void StartEnemyGored(int inDir, int inForce)
	{
		noKill = true;
		health = 0;
		StartDying("gore", inDir);
		float tForce = inForce / 100f;
		game.StartGore(x, y - 20f, inDir * tForce, -tForce);
		enemy.SetActive(false);
		status = "dead";
	}

	protected override void DoIdle()
	{
		UpdateAnim();
		CheckHitFlash();
		CheckShot();
		DoBar();
		Player tPlayer = game.GetClosestPlayer(x, y, true);
		if (tPlayer.InPlay() && Mathf.Abs(tPlayer.locX - x) < SightX && Mathf.Abs(tPlayer.locY - y) < SightY)
		{
			voice.Start(30);
			StartPlay();
		}
	}

	protected override void DoFight()
	{
		base.DoFight();
		DoBar();
	}

	private void StartPlay()
	{
		status = PLAY;
		time = 0;
		// The first shot waits for the area's reaction time.
		fireTime = 30 + (int)(game.enemyReactionTime * 60f);
	}

	protected override int HurtArmour(int inVal)
	{
		int tArmour = Mathf.Min(armour, inVal);
		armour -= tArmour;
		return inVal - tArmour;
	}

	// The bar shows a while after each hurt.
	protected override void UpdateHealthbar(bool inFlash)
	{
		barTime = BarFrames;
		enemyHealthbar.SetHealth((startArmour > 0 && armour > 0) ? (float)armour / startArmour : (float)health / startHealth, inFlash);
		DoBar();
	}

	private void DoBar()
	{
		if (barTime <= 0)
		{
			return;
		}
		barTime--;
		enemyHealthbar.Show((armour > 0) ? 4 : 1, x, y - 44f, armour > 0);
		if (barTime == 0 || health <= 0)
		{
			barTime = 0;
			enemyHealthbar.SetAlpha(0f);
		}
	}

	protected override void StartDying(string inVer, int inDir)
	{
		base.StartDying(inVer, inDir);
		if (noKill)
		{
			return;
		}
		int tDropDir = (inDir == 0) ? -dir : inDir;
		int tBounty = gameValues.GetBountyValue(hpName);
		if (tBounty > 0)
		{
			gfx.GetPickup("score", x, y - 20f, tBounty, "throwLoot", 0, tDropDir, 0.6f);
		}
		// Easy: a medkit now and then where an enemy dies, every fourth of them a full one.
		if (game.CheckPickupMedkitEasy())
		{
			gfx.GetPickup(gameValues.GetHealthPickup() ? "medkitfull" : "medkitmini", x, y - 20f, 0, "throwLoot", 0, -tDropDir, 0.4f);
		}
	}
}
