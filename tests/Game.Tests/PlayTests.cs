using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The player and the fight in a level: moving, shooting, kicking, weapons and throwables, pickups,
// crates, barrels and walls. Each test starts level 1-1, or the level whose wall it needs, as the map
// does (MainMenu.StartLoadLevel, Mamba, normal), takes its enemies out and plays with the
// keyboard: arrows, V jump, C shoot, Z throw, X action, B dash. The crates, walls and pickups are the
// level's own; what no level has (a crate beside a barrel or a rocket's blast from another) is placed
// through the game's own call (Game.AddLevelObject).
public class PlayTests
{
	private GameRun run;
	private Game game;
	private Player player;

	private GameRun StartLevel(int inPlayers = 1, string inLevel = "1-1_hoodlum")
	{
		run = GameRun.StartLevel(inLevel, inPlayers);
		game = run.main.game;
		player = game.player;
		RemoveEnemies();
		run.Frames(5);
		return run;
	}

	private void RemoveEnemies()
	{
		foreach (List<GeneralObject> tList in new[] { game.objectArray, game.idleObjectArray })
		{
			for (int i = tList.Count - 1; i >= 0; i--)
			{
				GeneralObject tObj = tList[i];
				if (tObj is Enemy2 || tObj.GetType().Name.Contains("Enemy"))
				{
					tObj.Kill();
					game.RemoveCanBeHurt(tObj);
					game.RemoveAimObject(tObj);
					game.RemoveMoveObject(tObj);
					tList.RemoveAt(i);
				}
			}
		}
		game.objectLength = game.objectArray.Count;
		game.idleObjectLength = game.idleObjectArray.Count;
	}

	private float StartX
	{
		get { return game.level.startX; }
	}

	private float StartY
	{
		get { return game.level.startY; }
	}

	private T Place<T>(T inObj) where T : GeneralObject
	{
		game.AddLevelObject(inObj);
		run.Frames(3);
		return inObj;
	}

	private void Hold(KeyCode inKey, int inFrames)
	{
		Engine.Press(inKey);
		run.Frames(inFrames);
		Engine.Release(inKey);
		run.Frames(1);
	}

	// Walks until the player is within 2 units of inX or stops.
	private void WalkTo(float inX)
	{
		KeyCode tKey = (inX > player.locX) ? KeyCode.RightArrow : KeyCode.LeftArrow;
		Engine.Press(tKey);
		float tLast = float.NaN;
		for (int i = 0; i < 400 && Mathf.Abs(player.locX - inX) > 2f && player.locX != tLast; i++)
		{
			tLast = player.locX;
			run.Frames(2);
		}
		Engine.Release(tKey);
		run.Frames(10);
	}

	// One shot a press (the main gun fires again once the key is up and the gun ready).
	private void ShootUntil(Func<bool> inDone, bool inDuck, int inMaxShots, KeyCode inKey = KeyCode.C)
	{
		if (inDuck)
		{
			Engine.Press(KeyCode.DownArrow);
		}
		for (int i = 0; i < inMaxShots && !inDone(); i++)
		{
			Hold(inKey, 2);
			run.Frames(30);
		}
		Engine.Release(KeyCode.DownArrow);
		run.Frames(2);
		Assert.True(inDone(), "not reached in " + inMaxShots + " shots");
	}

	// The sprite of a placed crate (the child of the level named after its kind, at its place).
	private string CrateSprite(Crate inCrate, int inVer)
	{
		Transform tLevel = run.main.gfx.levelSprite.transform;
		for (int i = 0; i < tLevel.childCount; i++)
		{
			Transform tChild = tLevel.GetChild(i);
			if (tChild.gameObject.name == "Crate" + inVer && tChild.localPosition.x == inCrate.x)
			{
				return tChild.GetComponent<SpriteRenderer>().sprite.name;
			}
		}
		return null;
	}

	private static bool Broken(Crate inCrate)
	{
		return inCrate.GetAim(1, inCrate.x - 100f, inCrate.y) == 0;
	}

	private Pickup FindPickup(string inVer)
	{
		foreach (GeneralObject tObj in game.objectArray)
		{
			if (tObj is Pickup && tObj.isOK && ((Pickup)tObj).version == inVer)
			{
				return (Pickup)tObj;
			}
		}
		return null;
	}

	[Fact]
	public void MovesJumpsDucksDashesTakesCoverAndFallsToDeath()
	{
		using (StartLevel())
		{
			Hold(KeyCode.RightArrow, 30);
			Assert.True(player.locX > StartX + 40f);
			float tX = player.locX;
			Engine.Press(KeyCode.V);
			float tTop = player.locY;
			for (int i = 0; i < 30; i++)
			{
				run.Frames(1);
				tTop = Mathf.Min(tTop, player.locY);
			}
			Engine.Release(KeyCode.V);
			run.Frames(40);
			Assert.True(tTop < StartY - 70f, "jump height " + (StartY - tTop));
			Assert.Equal(StartY, player.locY);
			Engine.Press(KeyCode.DownArrow);
			run.Frames(3);
			Assert.True(player.IsDucking());
			Engine.Release(KeyCode.DownArrow);
			run.Frames(3);
			Assert.False(player.IsDucking());
			// A dash goes five units a step, more than twice the walk.
			tX = player.locX;
			Engine.Press(KeyCode.B);
			run.Frames(2);
			Assert.True(player.IsDashing(false));
			run.Frames(12);
			Engine.Release(KeyCode.B);
			Assert.True(player.locX - tX > 55f, "dash " + (player.locX - tX));
			run.Frames(20);

			// Cover: up held at the side of a crate.
			Crate tCrate = Find<Crate>(400);
			WalkTo(tCrate.x);
			Assert.True(player.locX < tCrate.x - 20f, "the crate stops the player");
			Engine.Press(KeyCode.UpArrow);
			run.Frames(3);
			Assert.True(player.PlayerInCover());
			Assert.Equal(3, player.hideVal);
			Assert.Equal("cover", player.animCurrent);
			Engine.Release(KeyCode.UpArrow);
			run.Frames(3);
			Assert.False(player.PlayerInCover());

			// A fall tile: walked into, the player dies and the game is over.
			int tPit = Array.IndexOf(game.level.levelMaterial, 99) % game.level.tileLengthX;
			player.MoveToPoint(tPit * game.tileSize - 40f, StartY, 1);
			Engine.Press(KeyCode.RightArrow);
			run.RunUntil(() => player.gameStatus == "dead", 200, "dead in the pit");
			Engine.Release(KeyCode.RightArrow);
			run.RunUntil(() => game.gameStatus == "gameover", 100, "game over");
			Assert.Equal(0, player.health);
		}
	}

	[Fact]
	public void MainGunShotsStopAtWallsBreakACrateAndABarrelBlowsUp()
	{
		using (StartLevel())
		{
			// Turned to the level's left wall: the bullet ends at the wall, on screen.
			Hold(KeyCode.LeftArrow, 1);
			run.Frames(10);
			Hold(KeyCode.C, 2);
			Bullet tBullet = game.bulletArray.Find(b => b.owner == player);
			Assert.NotNull(tBullet);
			float tLastX = tBullet.x;
			while (game.bulletArray.Contains(tBullet))
			{
				tLastX = tBullet.x;
				run.Frames(1);
			}
			Assert.InRange(tLastX, 0f, 40f);

			Hold(KeyCode.RightArrow, 1);
			run.Frames(10);
			// Standing shots pass over 1-1's first crate (x 400); shots from a duck hit it.
			Crate tCrate = Find<Crate>(400);
			Hold(KeyCode.C, 2);
			run.Frames(30);
			Assert.EndsWith("_0", CrateSprite(tCrate, 1));
			ShootUntil(() => CrateSprite(tCrate, 1).EndsWith("_1"), true, 10);
			ShootUntil(() => Broken(tCrate), true, 20);
			Assert.EndsWith("_8", CrateSprite(tCrate, 1));
			// 1-1's barrel (x 2800) goes off and its blast breaks a crate beside it (no level has one there).
			Crate tBarrel = Find<Crate>(2800);
			player.MoveToPoint(2700f, StartY, 1);
			Crate tNext = Place(new Crate(run.main, 2840, (int)StartY, 1));
			ShootUntil(() => Broken(tBarrel), true, 12);
			run.Frames(5);
			Assert.True(Broken(tNext));
			Assert.Equal(player.playerNr, tNext.killSource);
		}
	}

	// 2-1's hidden wall (x 3783): a bat swung at it; the bat dropped, the gun kicks instead; shots break it.
	[Fact]
	public void KickAndAMeleeWeaponHitAWall()
	{
		using (StartLevel(1, "2-1_misconducts"))
		{
			DestructableWall tWall = Find<DestructableWall>(3783);
			player.MoveToPoint(tWall.x + 100f, tWall.y, 1);
			game.SetWeapon(player, "baseball", 4);
			// Back to the wall.
			WalkTo(tWall.x + 40f);
			// A swing: the bat's power off the wall and one use off the bat.
			Hold(KeyCode.C, 2);
			run.Frames(30);
			Assert.Equal(160 - 40, tWall.health);
			Assert.Equal(3, player.weaponAmmo);
			// Action held drops the bat; then the gun kicks what is right in front.
			Hold(KeyCode.X, 45);
			Assert.Equal(0, player.weaponId);
			Engine.Press(KeyCode.C);
			run.Frames(2);
			Assert.True(player.kickOnly);
			Assert.Equal("kick", player.animCurrent);
			Engine.Release(KeyCode.C);
			run.Frames(30);
			Assert.Equal(120 - 30, tWall.health);
			Assert.False(player.kickOnly);
			ShootUntil(() => tWall.health <= 0, false, 10);
		}
	}
	// The uzi (x 3300) and the shotgun (x 600) that 1-1 lays out.

	[Fact]
	public void AWeaponIsTakenSwappedShotEmptyAndAnotherDropped()
	{
		using (StartLevel())
		{
			player.MoveToPoint(3250f, StartY, 1);
			WalkTo(3300f);
			Pickup tUzi = FindPickup("uzi");
			Assert.True(tUzi.isOK, "a new weapon waits for the action key");
			Hold(KeyCode.X, 2);
			Assert.Equal(2, player.weaponId);
			Assert.Equal(30, player.weaponAmmo);
			Assert.False(tUzi.isOK);
			// A tap of action swaps it for the main gun and back.
			Hold(KeyCode.X, 2);
			Assert.Equal(0, player.weaponId);
			Assert.Equal(2, player.swapWeaponId);
			Hold(KeyCode.X, 2);
			Assert.Equal(2, player.weaponId);
			Assert.Equal(0, player.swapWeaponId);
			// Held fire empties it; the empty gun is thrown away for the main gun.
			Engine.Press(KeyCode.C);
			run.RunUntil(() => player.weaponId == 0, 400, "the uzi empty");
			Engine.Release(KeyCode.C);
			Assert.Equal(-1, player.weaponAmmo);

			player.MoveToPoint(550f, StartY, 1);
			WalkTo(600f);
			Hold(KeyCode.X, 2);
			Assert.Equal(1, player.weaponId);
			// Action held drops it, ammo and all.
			Hold(KeyCode.X, 45);
			Assert.Equal(0, player.weaponId);
			run.Frames(60);
			Pickup tDropped = FindPickup("shotgun");
			Assert.NotNull(tDropped);
		}
	}

	// The molotov (x 260) and the grenade (x 320) that 1-1 lays out before its first crate (x 400).
	[Fact]
	public void AMolotovStartsAFireThatHurtsAndAGrenadeExplodes()
	{
		using (StartLevel())
		{
			Crate tCrate = Find<Crate>(400);
			// The hunter's own throwable comes first: a knife, without a count.
			Assert.Equal(7, player.throwId);
			Assert.Equal(-1, player.throwAmmo);
			WalkTo(260f);
			Hold(KeyCode.X, 2);
			Assert.Equal(5, player.throwId);
			Assert.Equal(1, player.throwAmmo);
			Hold(KeyCode.Z, 2);
			// The last one gone, the knife is back.
			Assert.Equal(7, player.throwId);
			run.RunUntil(() => !CrateSprite(tCrate, 1).EndsWith("_0"), 300, "the fire hurting the crate");
			Assert.False(Broken(tCrate));

			WalkTo(320f);
			Hold(KeyCode.X, 2);
			Assert.Equal(1, player.throwId);
			Assert.Equal(2, player.throwAmmo);
			Hold(KeyCode.Z, 2);
			Assert.Equal(1, player.throwAmmo);
			run.RunUntil(() => Broken(tCrate), 150, "the grenade's blast");
			Assert.Equal(player.startHealth, player.health);
		}
	}

	private T Find<T>(int inX) where T : GeneralObject
	{
		return run.Find<T>(o => o.x == inX);
	}

	[Fact]
	public void AMedkitHealsAScoreItemCountsAndAStashGivesAContinue()
	{
		using (StartLevel())
		{
			// 1-1's score item (x 1500), stash (x 1564, on the plank at y 352) and medkit (x 2400).
			player.MoveToPoint(1460f, StartY, 1);
			WalkTo(1500f);
			Assert.Equal(250, game.player1Score);

			int tContinues = game.continues;
			player.MoveToPoint(1530f, 352f, 1);
			WalkTo(1564f);
			Assert.Equal(tContinues + 1, game.continues);

			player.MoveToPoint(2360f, StartY, 1);
			player.SetHealth(2);
			WalkTo(2400f);
			Assert.Equal(player.startHealth, player.health);
		}
	}

	// 1-1's three stashes (x 1564, 3164, 4764, on the planks at y 352) each mark their own number;
	// after a death the two taken before the checkpoint at x 4480 stay gone, the one taken after it
	// is there again.
	[Fact]
	public void EachStashIsMarkedTakenAndATakenStashStaysGoneAfterACheckpoint()
	{
		using (StartLevel())
		{
			foreach (int tX in new[] { 1564, 3164, 4764 })
			{
				player.MoveToPoint(tX - 34f, 352f, 1);
				WalkTo(tX);
			}
			Assert.Equal(new[] { true, true, true, false }, new[] { game.stashTaken[0], game.stashTaken[1], game.stashTaken[2], game.stashTaken[15] });
			for (int i = 0; i < 10; i++)
			{
				player.SetHit(1, 0, 0, 1, true);
			}
			run.RunUntil(() => game.gameStatus == "gameover", 100, "the fade");
			run.WaitForPlay(300);
			Assert.True(player.locX > 4480f);
			Assert.Equal(4764f, run.Find<Pickup>(o => o.isOK && o.version == "continue").x);
			Assert.Null(run.Find<Pickup>(o => o.isOK && o.version == "continue" && o.x < 4480f));
		}
	}

	// A bounty's 1000 reward ends the level once its pop-up has faded, also when it reuses a pop-up
	// that four quick score items still run, or when four more follow it.
	[Fact]
	public void AThousandRewardEndsTheLevelWhateverPopUpsComeAroundIt()
	{
		foreach (bool tBefore in new[] { true, false })
		{
			using (StartLevel())
			{
				for (int i = 0; i < 4 && tBefore; i++)
				{
					game.ScoreFromPickup(1, 2, 300f + i * 20f, 300f);
				}
				game.ScoreFromPickup(1, 4, 400f, 300f);
				for (int i = 0; i < 4 && !tBefore; i++)
				{
					run.Frames(5);
					game.ScoreFromPickup(1, 2, 300f + i * 20f, 300f);
				}
				run.RunUntil(() => run.Page == "LevelComplete", 200, "the level-complete page");
			}
		}
	}

	[Fact]
	public void WallsBreakAndAPassageIsKickedOpenAtItsSign()
	{
		// 1-4's passage (x 2112): it stops the player and shows its sign; action kicks it open.
		using (StartLevel(1, "1-4_hoodlum"))
		{
			DestructableWall tPassage = Find<DestructableWall>(2112);
			player.MoveToPoint(tPassage.x - 40f, tPassage.y, 1);
			Hold(KeyCode.RightArrow, 40);
			Assert.True(player.locX <= tPassage.x + 6f);
			Assert.True(game.actionButton.interactOn);
			Assert.True(GameObject.Find("InteractionSign") != null);
			Hold(KeyCode.X, 3);
			run.Frames(30);
			Assert.True(tPassage.health <= 0);
			Hold(KeyCode.RightArrow, 20);
			Assert.True(player.locX > tPassage.x + 10f, "through the passage");
		}
		// 3-4's crate wall (x 5104) is a wall of tiles until it breaks; shots break it.
		using (StartLevel(1, "3-4_heatseekers"))
		{
			DestructableWall tCrateWall = Find<DestructableWall>(5104);
			player.MoveToPoint(tCrateWall.x - 50f, tCrateWall.y, 1);
			Assert.True(game.IsLocWall(tCrateWall.x + 20f, StartY - 20f));
			game.SetWeapon(player, "m2", 40);
			ShootUntil(() => tCrateWall.health <= 0, false, 15);
			Assert.False(game.IsLocWall(tCrateWall.x + 20f, StartY - 20f));
		}
	}

	// Two players: player two's duck and cover are its own (Game.GoHandleInput, CheckPointCollidePlayer).
	[Fact]
	public void PlayerTwoShootsLowAndHidesOnItsOwnKeys()
	{
		using (StartLevel(2))
		{
			Player tB = game.playerB;
			Assert.NotNull(tB);
			Engine.Press(KeyCode.K);
			run.Frames(3);
			Hold(KeyCode.E, 2);
			Bullet tBullet = game.bulletArray.Find(b => b.owner == tB);
			Assert.NotNull(tBullet);
			Assert.Equal(tB.locY - 13f, tBullet.startY);
			Engine.Release(KeyCode.K);
			run.Frames(40);

			// 1-1's first crate (x 400).
			Crate tCrate = Find<Crate>(400);
			tB.MoveToPoint(tCrate.x - 80f, StartY, 1);
			Engine.Press(KeyCode.L);
			run.RunUntil(() => tB.locX > tCrate.x - 30f, 100, "player two at the crate");
			run.Frames(20);
			Engine.Release(KeyCode.L);
			Engine.Press(KeyCode.I);
			run.Frames(3);
			Assert.True(tB.PlayerInCover());
			Assert.False(player.PlayerInCover());
			// Shots that spare hidden players pass player two in cover, not player one.
			Assert.False(game.CheckPointCollidePlayer(tB, tB.locX, tB.locY - 10f, true));
			Assert.True(game.CheckPointCollidePlayer(player, player.locX, player.locY - 10f, true));
			Engine.Release(KeyCode.I);
		}
	}

	// The blast of a rocket is credited to the player who fired it (Game.CheckBulletExplosion).
	[Fact]
	public void PlayerTwosRocketBlastIsCreditedToPlayerTwo()
	{
		using (StartLevel(2))
		{
			Player tB = game.playerB;
			Crate tFront = Place(new Crate(run.main, (int)tB.locX + 120, (int)StartY, 2));
			Crate tBehind = Place(new Crate(run.main, (int)tB.locX + 170, (int)StartY, 5));
			game.SetWeapon(tB, "law", 3);
			Engine.Press(KeyCode.K);
			run.Frames(3);
			Hold(KeyCode.E, 2);
			Engine.Release(KeyCode.K);
			run.RunUntil(() => tBehind.killSource != 3, 90, "the blast");
			Assert.Equal(2, tBehind.killSource);
		}
	}

	// The players' own blasts spare them, a barrel's does not.
	[Fact]
	public void AnOwnGrenadeSparesThePlayerButABarrelHurts()
	{
		using (StartLevel())
		{
			game.SetThrowable(player, "grenade", 2);
			Engine.Press(KeyCode.DownArrow);
			run.Frames(2);
			Hold(KeyCode.Z, 2);
			Engine.Release(KeyCode.DownArrow);
			run.Frames(120);
			Assert.Equal(player.startHealth, player.health);

			// 1-1's barrel (x 2800).
			Crate tBarrel = Find<Crate>(2800);
			player.MoveToPoint(tBarrel.x - 45f, StartY, 1);
			ShootUntil(() => Broken(tBarrel), true, 12);
			run.Frames(5);
			Assert.Equal(player.startHealth - 1, player.health);
			Assert.True(player.gameStatus == "explosion" || player.gameStatus == "getbackup");
		}
	}

	// A fire at the end of a line fades out with its own frames (Fire, version above 0).
	[Fact]
	public void ALineEndFireFadesWithItsOwnFrames()
	{
		using (StartLevel())
		{
			game.effects.GetFire((int)StartX + 200, (int)StartY, 3, 0, 0, false, 30, 1);
			GameObject tFire = null;
			run.RunUntil(() => (tFire = FindActive("fire")) != null, 5, "the fire");
			List<string> tSeen = new List<string>();
			for (int i = 0; i < 120 && tFire.activeSelf; i++)
			{
				run.Frames(1);
				string tName = tFire.GetComponent<SpriteRenderer>().sprite.name;
				if (!tSeen.Contains(tName))
				{
					tSeen.Add(tName);
				}
			}
			Assert.Equal(new[] { "Effects_670", "Effects_671", "Effects_672", "Effects_673" }, tSeen.GetRange(tSeen.Count - 4, 4).ToArray());
		}
	}

	private GameObject FindActive(string inName)
	{
		Transform tLevel = run.main.gfx.levelSprite.transform;
		for (int i = 0; i < tLevel.childCount; i++)
		{
			GameObject tChild = tLevel.GetChild(i).gameObject;
			if (tChild.name == inName && tChild.activeSelf)
			{
				return tChild;
			}
		}
		return null;
	}
}
