using UnityEngine;

// Fires a player's weapon (Game.GoBullets calls GoShoot while the player shoots or kicks) and rates
// the hits: GetWeaponHurtPower and GetWeaponKnockBack read GameValues' tables by bullet age. A player
// kicks instead of shooting when a kickable object is in reach or anything hurtable stands right in
// front; melee weapons swing.
public class Shoot
{
	private const int KickFrames = 18;
	private const int KickHitFrame = 6;
	private const int KickRate = 24;

	private Main main;
	private Game game;
	private Gfx gfx;
	private Snd snd;
	private GameValues gameValues;
	private int shotNr;

	public Shoot(Main inMain)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		snd = main.snd;
		gameValues = main.gameValues;
	}

	public void InitLevel()
	{
		shotNr = 0;
	}

	public void GoShoot(Player inPlayer)
	{
		if (inPlayer.kickOnly)
		{
			DoKick(inPlayer);
			return;
		}
		if (!inPlayer.InPlay() || inPlayer.playerShootTime > 0 || inPlayer.weaponReloadTime > 0)
		{
			return;
		}
		string tName = gameValues.GetWeaponName(inPlayer.weaponId);
		bool tMelee = tName != null && gameValues.GetWeaponIsMelee(tName);
		if (!tMelee && CheckKick(inPlayer))
		{
			inPlayer.kickOnly = true;
			inPlayer.kickTime = 0;
			inPlayer.playerShootTime = KickRate;
			inPlayer.animCurrent = "kick";
			return;
		}
		inPlayer.playerShootTime = inPlayer.weaponRate;
		if (!inPlayer.weaponAutomatic)
		{
			// A single-shot weapon fires again only after the key is let go (Game.GoBullets).
			inPlayer.weaponReloadTime = 1;
		}
		if (tMelee)
		{
			Swing(inPlayer, tName);
		}
		else
		{
			Fire(inPlayer);
		}
	}

	private bool CheckKick(Player inPlayer)
	{
		if (game.CheckAimAtObject(inPlayer.playerDir, inPlayer.locX, inPlayer.locY - 20f, false, inPlayer.shootLow ? 1 : 0) == 3)
		{
			return true;
		}
		return game.GetCheckHitObject(inPlayer.locX + inPlayer.playerDir * 20, inPlayer.locY - 16f) != null;
	}

	private void DoKick(Player inPlayer)
	{
		inPlayer.kickTime++;
		if (inPlayer.kickTime == KickHitFrame)
		{
			if (!game.DoBeHurt(new Hurt.Standard("kick", inPlayer.locX + inPlayer.playerDir * 20, inPlayer.locY - 20f, 2, inPlayer.playerNr)))
			{
				snd.PlayGameSound("KickMiss");
			}
		}
		if (inPlayer.kickTime >= KickFrames)
		{
			inPlayer.kickOnly = false;
			inPlayer.animCurrent = "stand";
		}
	}

	private void Swing(Player inPlayer, string inName)
	{
		inPlayer.animCurrent = "melee";
		Hurt.Melee tHurt = new Hurt.Melee(inName, inPlayer.locX + inPlayer.playerDir * 20, inPlayer.locY - 20f, inPlayer.playerDir * 4f, -2f);
		tHurt.player = inPlayer;
		tHurt.source = inPlayer.playerNr;
		tHurt.target = 2;
		snd.PlayLevelGameSound("P" + inPlayer.playerNr + "_Shot");
		if (game.DoBeHurt(tHurt))
		{
			UseAmmo(inPlayer);
		}
	}

	private void Fire(Player inPlayer)
	{
		int tDir = inPlayer.playerDir;
		int tId = inPlayer.weaponId;
		bool tDuck = inPlayer.shootLow;
		float tX = inPlayer.locX + tDir * inPlayer.weaponWidth / 2f;
		float tY = inPlayer.locY - (tDuck ? 13f : 23f);
		int tDamage = inPlayer.weaponPower;
		shotNr++;
		inPlayer.burstCount++;
		// A burst of automatic fire spreads a little up and down.
		float tSpread = (inPlayer.weaponAutomatic && inPlayer.burstCount > 1) ? ((inPlayer.burstCount % 3) - 1) * 0.25f : 0f;
		switch (tId)
		{
		case 1:
		case 6:
		case 21:
			// Pellets in a fan and the blast in front of the barrel (it does no damage).
			for (int i = 0; i < 5; i++)
			{
				AddBullet(inPlayer, 4, tX, tY, tDir * 9f, (i - 2) * 0.6f, tDamage, tId, 40);
			}
			AddBullet(inPlayer, 4, tX, tY, tDir * 2f, 0f, 0, (tId == 6) ? 10001 : 10000, 40);
			game.BounceCam(-tDir * 2f, 0f);
			break;
		case 7:
			AddBullet(inPlayer, 2, tX, tY, tDir * 6f, 0f, tDamage, tId, 120);
			break;
		case 16:
			AddBullet(inPlayer, 13, tX, tY, tDir * 7f, 0f, tDamage, tId, 120);
			break;
		case 9:
		case 17:
			AddBullet(inPlayer, 3, tX, tY, tDir * 5f, -2.5f, tDamage, tId, 150);
			break;
		case 8:
			game.flames.AddFlame(tX, tY, tDir, tDir * 4f, -0.3f, inPlayer.playerNr, 2);
			break;
		case 15:
		case 25:
			AddBullet(inPlayer, 19, tX, tY, tDir * 12f, 0f, tDamage, tId, 60);
			break;
		case 18:
			AddBullet(inPlayer, 18, tX, tY, tDir * 10f, tSpread, tDamage, tId, 80);
			break;
		case 19:
			AddBullet(inPlayer, 14, tX, tY, tDir * 8f, (shotNr % 2 == 0) ? 1f : -1f, tDamage, tId, 80);
			break;
		default:
			AddBullet(inPlayer, 1, tX, tY, tDir * 10f, tSpread, tDamage, tId, 80);
			break;
		}
		game.effects.AddEffect("muzzle", 2, tX, tY, 0f, 0f, tDir, null, "Effects");
		snd.PlayLevelGameSound("P" + inPlayer.playerNr + "_Shot");
		float tShake = gameValues.GetPlayerWeaponShake(tId);
		if (tShake > 0f && tId != 1 && tId != 6 && tId != 21)
		{
			game.BounceCam(-tDir * tShake, 0f);
		}
		UseAmmo(inPlayer);
	}

	private void AddBullet(Player inPlayer, int inVer, float inX, float inY, float inSpeedX, float inSpeedY, int inDamage, int inWeaponId, int inMaxTime)
	{
		Bullet tBullet = gfx.GetBullet();
		tBullet.Start(inVer, inX, inY, inSpeedX, inSpeedY, inPlayer.playerDir, inPlayer.shootLow ? 1 : 0, inDamage, inPlayer, inWeaponId, inMaxTime, 1, 0, 0, true);
		game.bulletArray.Add(tBullet);
		game.bulletLength++;
	}

	// Picked-up weapons count down (the main gun has ammo -1); an empty one is thrown away.
	private void UseAmmo(Player inPlayer)
	{
		if (inPlayer.weaponAmmo < 0 || main.gameData.unlimitedAmmo)
		{
			return;
		}
		inPlayer.weaponAmmo--;
		game.hud.ShowAmmo(inPlayer.playerNr, inPlayer.weaponAmmo);
		if (inPlayer.weaponAmmo <= 0)
		{
			game.DropCurrentWeaponForMain(inPlayer);
		}
	}

	// Player bullets take their power from the weapon's table by age; the level's bullets carry theirs.
	public int GetWeaponHurtPower(int playerNr, int damage, int weaponId, int time)
	{
		if (playerNr != 1 && playerNr != 2)
		{
			return damage;
		}
		if (weaponId >= 10000 || damage == 0)
		{
			return 0;
		}
		string tName = GetPowerName(playerNr, weaponId);
		if (tName != null && gameValues.HasPlayerWeaponPowerFunction(tName))
		{
			return gameValues.GetPlayerWeaponPower(tName, time);
		}
		return damage;
	}

	public int GetWeaponKnockBack(int playerNr, int weaponId, int time)
	{
		if (playerNr != 1 && playerNr != 2)
		{
			return 0;
		}
		if (weaponId == 0)
		{
			return gameValues.GetPlayerWeaponMainKnockBack(playerNr, time);
		}
		string tName = gameValues.GetWeaponName(weaponId);
		// The flamer and the melee weapons have no knock-back entry.
		if (tName == null || tName == "flamer" || gameValues.GetWeaponIsMelee(tName))
		{
			return 0;
		}
		return gameValues.GetPlayerWeaponKnockBack(tName, time);
	}

	private string GetPowerName(int inPlayerNr, int inWeaponId)
	{
		if (inWeaponId == 0)
		{
			Player tPlayer = game.GetPlayerFromNr(inPlayerNr);
			Character tCharacter = (tPlayer != null) ? tPlayer.character : ((inPlayerNr == 1) ? main.gameData.player1Character : main.gameData.player2Character);
			return "main" + tCharacter;
		}
		return gameValues.GetWeaponName(inWeaponId);
	}
}
