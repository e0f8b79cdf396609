using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Enemies and bounties: the standard enemies of the level data (EnemyStand), the plain bounty fight
// of Enemy2 and the bounty of each level. Levels start as the map starts them (MainMenu.StartLoadLevel,
// Mamba, normal) and are played with the keyboard: arrows, C shoot (the m60 is handed over, and god
// mode keeps the player up in the long fights).
public class EnemyTests
{
	private GameRun run;
	private Game game;
	private Player player;
	private int scoreBefore;

	private void StartLevel(string inLevel, int inDifficulty = 1, int inPlayers = 1)
	{
		run = GameRun.StartLevel(inLevel, inPlayers, inDifficulty);
		game = run.main.game;
		player = game.player;
		run.Frames(5);
	}

	private T Place<T>(T inObj) where T : GeneralObject
	{
		game.AddLevelObject(inObj);
		run.Frames(3);
		return inObj;
	}

	private EnemyStand EnemyAt(int inX)
	{
		return run.Find<EnemyStand>(o => o.x == inX);
	}

	private Enemy2 Bounty()
	{
		return run.Find<Enemy2>(o => o.checkpointId >= 0);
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

	private static string Sprite(string inName)
	{
		GameObject tObj = GameObject.Find(inName);
		return tObj == null ? null : tObj.GetComponent<SpriteRenderer>().sprite.name;
	}

	private void ArmPlayer()
	{
		run.main.gameData.godMode = true;
		game.SetWeapon(player, "m60", 999);
	}

	// The player walks in from just before the bounty's entrance: the intro (the game paused, the
	// fight made the checkpoint), then the fight. A scene of the level that the jump there sets off
	// (the game paused) is let run first.
	private void WalkIntoTheFight(Enemy2 inBounty)
	{
		for (int i = 0; i < 2; i++)
		{
			player.MoveToPoint(inBounty.entranceRect.x - 40f, inBounty.y, 1);
			run.Frames(10);
			run.RunUntil(() => game.gameStatus == "play" && player.InPlay(), 1500, "play after the scenes");
		}
		Engine.Press(KeyCode.RightArrow);
		run.RunUntil(() => inBounty.status == "intro" && game.gameStatus == "pause", 200, "the intro of " + inBounty.enemyVersion);
		Engine.Release(KeyCode.RightArrow);
		Assert.Equal(inBounty.checkpointId, game.checkpointId);
		Assert.True(game.atBounty);
		run.RunUntil(() => inBounty.status == "play", 400, "the fight of " + inBounty.enemyVersion);
	}

	// Holds fire at the bounty until it dies, stepping up when the gun's kick has pushed the player
	// back. Its death is one more kill for the player.
	private void ShootUntil(Enemy2 inBounty, int inMax)
	{
		int tKills = 0;
		Engine.Press(KeyCode.C);
		run.RunUntil(() =>
		{
			if (inBounty.status == "dying")
			{
				return true;
			}
			tKills = game.player1Kills;
			if (player.locX < inBounty.x - 200f)
			{
				Engine.Press(KeyCode.RightArrow);
			}
			else
			{
				Engine.Release(KeyCode.RightArrow);
			}
			return false;
		}, inMax, "the death of " + inBounty.enemyVersion);
		Engine.Release(KeyCode.RightArrow);
		Engine.Release(KeyCode.C);
		Assert.Equal(tKills + 1, game.player1Kills);
	}

	// Walks to the reward (the score item that flew out of the bounty) and takes it: 1000 points, and
	// the level-complete page opens.
	private void TakeReward(Enemy2 inBounty)
	{
		Pickup tReward = null;
		run.RunUntil(() => (tReward = FindReward(inBounty)) != null, 400, "the reward");
		run.Frames(60);
		KeyCode tKey = (tReward.x > player.locX) ? KeyCode.RightArrow : KeyCode.LeftArrow;
		Engine.Press(tKey);
		run.RunUntil(() => game.player1Score >= scoreBefore + 1000, 400, "the reward taken");
		Engine.Release(tKey);
		run.RunUntil(() => run.Page == "LevelComplete", 300, "the level-complete page");
	}

	private Pickup FindReward(Enemy2 inBounty)
	{
		foreach (GeneralObject tObj in game.objectArray)
		{
			if (tObj is Pickup && tObj.isOK && ((Pickup)tObj).version == "score" && Mathf.Abs(tObj.x - inBounty.x) < 100f)
			{
				return (Pickup)tObj;
			}
		}
		return null;
	}

	// Standard enemies shot in 1-1 count on the HUD; the thirtieth kill meets the target.
	// 3-4's forty-two are met the same way, before its bounty's entrance.
	[Fact]
	public void ShootingTheEnemiesCountsKillsOnTheHudUpToTheTargetBeforeTheBounty()
	{
		foreach (string tLevel in new[] { "1-1_hoodlum", "3-4_heatseekers" })
		{
			StartLevel(tLevel);
			using (run)
			{
				ArmPlayer();
				int tTarget = game.killsNeeded;
				Assert.Equal(tLevel == "1-1_hoodlum" ? 30 : 42, tTarget);
				float tEntrance = Bounty().entranceRect.x;
				Engine.Press(KeyCode.RightArrow);
				Engine.Press(KeyCode.C);
				run.RunUntil(() => game.player1Kills == 1, 600, "the first kill");
				Assert.Equal("Hud_1", Sprite("Hud1Kills1"));
				Assert.False(game.killsComplete);
				// To and fro before the bounty's entrance, over 1-1's pit at 3040 on the way.
				KeyCode tWay = KeyCode.RightArrow;
				run.RunUntil(() =>
				{
					KeyCode tTo = (player.locX > tEntrance - 60f) ? KeyCode.LeftArrow : (player.locX < 300f) ? KeyCode.RightArrow : tWay;
					if (tTo != tWay)
					{
						Engine.Release(tWay);
						Engine.Press(tWay = tTo);
					}
					if (player.locX > 3024f && player.locX < 3100f)
					{
						Engine.Press(KeyCode.V);
					}
					else
					{
						Engine.Release(KeyCode.V);
					}
					return game.killsComplete;
				}, 12000, "the kill target");
				Engine.Release(KeyCode.C);
				Engine.Release(tWay);
				Assert.Equal(tTarget, game.player1Kills);
				Assert.True(player.locX < tEntrance);
				// The count turns to the done colour, with the skull.
				Assert.Equal("Hud_1" + tTarget / 10, Sprite("Hud1Kills0"));
				Assert.Equal("Hud_1" + tTarget % 10, Sprite("Hud1Kills1"));
				Assert.Equal("Hud_28", Sprite("Hud1Skull"));
			}
		}
	}

	// Every level starts at its start, its title waiting out a camera run; its enemies before its
	// bounty's entrance (all of them where it has none) reach its kill target (GameValues.levelKills),
	// but in a boss part. The bounty of each level without code of its own is fought (its name
	// and the boss bar up) and killed, a kill for its killer; its death ends the level (its reward
	// opens the level-complete page) or loads the boss part.
	[Fact]
	public void EveryLevelStartsWithItsKillTargetBeforeItsBountyWhoseDeathEndsItOrStartsItsBossPart()
	{
		Dictionary<string, string[]> tBounties = new Dictionary<string, string[]> {
			{ "1-1_hoodlum", new[] { "EnemyAngel" } }, { "1-2_hoodlum", new[] { "EnemySid" } }, { "1-3_hoodlum", new[] { "EnemyBob" } }, { "1-4_hoodlum", new[] { "EnemyPsychonaut" } },
			{ "1-5_hoodlum", new[] { "TroyToRiot", "1-5a_hoodlum" } }, { "1-5a_hoodlum", new[] { "TroySystem" } },
			{ "2-1_misconducts", new[] { "EnemyRandy" } }, { "2-2_misconducts", new[] { "EnemyNatasha" } }, { "2-3_misconducts", new[] { "EnemyMurdoch" } },
			{ "2-4_misconducts", new[] { "EnemyTeddy" } }, { "3-1_heatseekers", new[] { "EnemyDean" } }, { "3-2_heatseekers", new[] { "EnemyTbird" } },
			{ "3-3_heatseekers", new[] { "EnemySlaveV8" } }, { "3-4_heatseekers", new[] { "Monstertruck" } }, { "4-2_no1_suspects", new[] { "EnemyTyler" } },
			{ "4-3_no1_suspects", new[] { "EnemyYuudai" } }, { "4-5a_no1_suspects", new[] { "EnemyShogunMechSystem", "4-5b_no1_suspects" } },
			{ "4-5b_no1_suspects", new[] { "ShogunEndFightSystem" } } };
		HashSet<string> tPickups = new HashSet<string>();
		foreach (string tLevel in GameRun.Levels)
		{
			StartLevel(tLevel);
			using (run)
			{
				Assert.Equal(tLevel, run.main.devLevelName);
				Assert.Equal(game.level.startX, player.locX, 0);
				Assert.Equal(game.level.startY, player.locY, 0);
				Assert.NotNull(GameObject.Find("LevelIntro"));
				List<GeneralObject> tObjects = game.idleObjectArray.Concat(game.objectArray).ToList();
				Enemy2 tEntered = (Enemy2)tObjects.FirstOrDefault(o => o is Enemy2 && ((Enemy2)o).entranceRect.width > 0f);
				float tEntrance = (tEntered != null) ? tEntered.entranceRect.x : float.MaxValue;
				if (!run.main.gameValues.GetIsBossLevel())
				{
					Assert.True(tObjects.Count(o => o is EnemyStand && o.x < tEntrance) >= game.killsNeeded, tLevel);
				}
				foreach (GeneralObject tPickup in tObjects.Where(o => o is PickupInactive || o is Pickup))
				{
					string tVersion = (tPickup is Pickup) ? ((Pickup)tPickup).version : ((PickupInactive)tPickup).pickupVersion;
					tPickups.Add(tVersion);
					Assert.True(game.IsLocGround((int)tPickup.x, (int)tPickup.y), tLevel + ": " + tVersion + " at " + tPickup.x);
				}
				if (!tBounties.ContainsKey(tLevel))
				{
					// Three seconds of play: the level's scenes and scenery run.
					run.Frames(180);
					continue;
				}
				string[] tBountyOf = tBounties[tLevel];
				ArmPlayer();
				Enemy2 tBounty = Bounty();
				Assert.Equal(tBountyOf[0], tBounty.GetType().Name);
				Assert.Equal(tBounty.startHealth, tBounty.health);
				WalkIntoTheFight(tBounty);
				Assert.NotNull(GameObject.Find("BountyName"));
				Assert.NotNull(GameObject.Find("BossBar"));
				scoreBefore = game.player1Score;
				ShootUntil(tBounty, 4000);
				if (tBountyOf.Length > 1)
				{
					run.RunUntil(() => run.main.devLevelName == tBountyOf[1] && game.gameStatus == "play" && run.Page == null, 600, "the boss part of " + tLevel);
				}
				else
				{
					TakeReward(tBounty);
				}
			}
		}
		// Every weapon and throwable that Pickup knows lies in some level.
		for (int i = 1; run.main.gameValues.GetWeaponName(i) != null; i++)
		{
			Assert.Contains(run.main.gameValues.GetWeaponName(i), tPickups);
		}
		for (int i = 1; game.GetThrowName(i) != null; i++)
		{
			Assert.Contains(game.GetThrowName(i), tPickups);
		}
	}

	// A standard enemy shoots the player; on easy the hurt player gets a medkit from it.
	[Fact]
	public void EnemiesHurtThePlayerAndOnEasyADyingEnemyDropsAMedkit()
	{
		StartLevel("2-1_misconducts", 0);
		using (run)
		{
			// 2-1's first pistol (x 810).
			EnemyStand tEnemy = EnemyAt(810);
			player.MoveToPoint(tEnemy.x - 60f, tEnemy.y, 1);
			run.RunUntil(() => player.health <= player.startHealth - 3, 900, "the player shot");
			Assert.Equal("play", tEnemy.status);
			// Ducking lets the shots fly over.
			int tHealth = player.health;
			Engine.Press(KeyCode.DownArrow);
			run.Frames(200);
			Assert.Equal(tHealth, player.health);
			for (int i = 0; i < 12 && tEnemy.health > 0; i++)
			{
				Engine.Press(KeyCode.C);
				run.Frames(2);
				Engine.Release(KeyCode.C);
				run.Frames(28);
			}
			Engine.Release(KeyCode.DownArrow);
			Assert.Equal(0, tEnemy.health);
			run.Frames(5);
			Assert.True(FindPickup("medkitmini") != null || FindPickup("medkitfull") != null);
		}
	}

	// A bounty's health follows the players and the difficulty (GameValues.GetEnemyHP) and keeps its
	// share when a second player joins.
	[Fact]
	public void BountyHealthFollowsPlayersAndDifficultyAndKeepsItsShareOnAPlayerChange()
	{
		StartLevel("1-2_hoodlum", 0, 2);
		using (run)
		{
			// Easy with two players: Sid's own 1.35 and easy's 0.95.
			Enemy2 tSid = Bounty();
			Assert.Equal((int)(800 * 1.35f * 0.95f), tSid.health);
			run.main.gameData.players = 1;
			game.PlayerChange();
			Assert.Equal((int)(800 * 0.95f), tSid.startHealth);
			Assert.Equal(tSid.startHealth, tSid.health);
		}
		StartLevel("1-1_hoodlum", 2);
		using (run)
		{
			Enemy2 tAngel = Bounty();
			Assert.Equal(1200, tAngel.health);
			WalkIntoTheFight(tAngel);
			game.DoBeHurt(new Hurt.Bomb(tAngel.x, tAngel.y - 20f, 60, 1, 2, 600, false));
			Assert.Equal(600, tAngel.health);
			run.main.gameData.players = 2;
			game.PlayerChange();
			Assert.Equal(1560, tAngel.startHealth);
			Assert.Equal(780, tAngel.health);
		}
	}

	// Armour takes hits before health; the kill and the bounty (a score item by GameValues) go to the
	// killer, and on normal no medkit drops; an enemy that dies by a scene is nobody's kill.
	[Fact]
	public void ArmourGoesFirstTheKillAndBountyGoToTheKillerAndASceneDeathCountsNothing()
	{
		StartLevel("3-1_heatseekers");
		using (run)
		{
			// 3-1's first m16 (x 500).
			EnemyStand tArmoured = EnemyAt(500);
			player.MoveToPoint(tArmoured.x - 150f, tArmoured.y, 1);
			game.DoBeHurt(new Hurt.Bomb(tArmoured.x, tArmoured.y - 20f, 60, 1, 2, 40, false));
			Assert.Equal(50, tArmoured.health);
			game.DoBeHurt(new Hurt.Bomb(tArmoured.x, tArmoured.y - 20f, 60, 1, 2, 40, false));
			Assert.Equal(20, tArmoured.health);
			int tKills = game.player1Kills;
			game.DoBeHurt(new Hurt.Bomb(tArmoured.x, tArmoured.y - 20f, 60, 1, 2, 40, false));
			Assert.Equal(tKills + 1, game.player1Kills);
			run.Frames(3);
			Assert.NotNull(FindPickup("score"));
			// Medkits come from enemies on easy only.
			Assert.Null(FindPickup("medkitmini"));
			Assert.Null(FindPickup("medkitfull"));

			EnemyStand tHelper = Place(new EnemyStand(run.main, (int)player.locX + 300, (int)player.locY, 8, 2, "uzi", 40));
			game.ActivateObject(tHelper);
			tHelper.StartEnemy();
			tHelper.StartEnemyDying(-7, -6, "bomb", true);
			run.RunUntil(() => tHelper.status == "dead", 300, "the body down");
			Assert.Equal(tKills + 1, game.player1Kills);
			Assert.Equal(0, game.unclaimedKills);
		}
	}

	// A death in a bounty fight restarts at the bounty: the players stand before it and the fight
	// goes on at once, with no intro (Enemy2.StartFromCheckpoint). In 1-1 the tutorial holds the
	// checkpoint slots that a bounty restart fills with empty ones.
	[Fact]
	public void DyingAtABountyRestartsItsFightWithoutTheIntro()
	{
		StartLevel("1-1_hoodlum");
		using (run)
		{
			WalkIntoTheFight(Bounty());
			player.health = 1;
			player.SetHit(1, 2f, -2f, 20, true);
			run.RunUntil(() => game.gameStatus == "restart", 300, "the restart");
			run.RunUntil(() => game.gameStatus == "play", 300, "play again");
			Enemy2 tAngel = Bounty();
			Assert.Equal("play", tAngel.status);
			Assert.Equal(tAngel.checkpointId, game.checkpointId);
			Assert.Equal(tAngel.GetX() + 10f, player.locX, 0);
			Assert.Equal(tAngel.startHealth, tAngel.health);
			Assert.NotNull(GameObject.Find("BossBar"));
		}
	}
}
