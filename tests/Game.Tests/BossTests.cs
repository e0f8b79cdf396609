using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

public class BossTests
{
	private readonly ITestOutputHelper output;
	private GameRun run;
	private Game game;
	private Player player;

	public BossTests(ITestOutputHelper inOutput)
	{
		output = inOutput;
	}

	private void StartLevel(string inLevel)
	{
		run = new GameRun();
		GameData tData = run.main.gameData;
		tData.players = 1;
		tData.player1Character = Character.Mamba;
		tData.Difficulty = 1;
		run.main.mainMenu.StartLoadLevel(inLevel);
		run.RunUntil(() => run.Page == null && run.main.game != null && run.main.game.gameStatus == "play", 900, "play");
		game = run.main.game;
		player = game.player;
	}

	private T Find<T>() where T : GeneralObject
	{
		foreach (List<GeneralObject> tObjects in new[] { game.objectArray, game.idleObjectArray })
		{
			foreach (GeneralObject tObj in tObjects)
			{
				if (tObj is T)
				{
					return (T)tObj;
				}
			}
		}
		return null;
	}

	private string Describe()
	{
		UnholySystem u = Find<UnholySystem>();
		if (u != null && u.unholyGoalie != null) return "mt" + run.main.snd.GetMusicTime() + " intro " + (u.intro != null) + " goalie " + u.unholyGoalie.health + "/" + u.unholyGoalie.startHealth + " " + u.unholyGoalie.status + "/" + u.unholyGoalie.playStatus + " @" + u.unholyGoalie.x + "," + u.unholyGoalie.y;
		RingoSystem r = Find<RingoSystem>();
		if (r != null && r.ringoRoadRage != null) return "ringo " + r.ringoRoadRage.health + "/" + r.ringoRoadRage.startHealth + " " + r.ringoRoadRage.status + "/" + r.ringoRoadRage.playStatus + " @" + r.ringoRoadRage.x;
		EnemySisters s = Find<EnemySisters>();
		if (s != null) return "sisters " + s.health + "/" + s.startHealth + " " + s.status + " " + s.time + " @" + s.x + "," + s.y;
		EnemyCyra c = Find<EnemyCyra>();
		if (c != null) return "cyra " + c.health + "/" + c.startHealth + " " + c.status + " @" + c.x + "," + c.y;
		return "";
	}

	// The player turns to the boss (a tap towards it) to shoot it.
	private void Face()
	{
		float tX = TargetX();
		if (float.IsNaN(tX)) tX = player.locX + 1000f;
		int tDir = (tX < player.locX) ? -1 : 1;
		KeyCode tKey = tDir < 0 ? KeyCode.LeftArrow : KeyCode.RightArrow;
		Engine.Release(tDir < 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
		if (Mathf.Abs(tX - player.locX) > 140f)
		{
			if (!Input.GetKey(tKey)) Engine.Press(tKey);
		}
		else
		{
			Engine.Release(tKey);
			if (tDir != player.playerDir) Engine.Tap(tKey);
		}
	}

	private float TargetX()
	{
		UnholySystem u = Find<UnholySystem>();
		if (u != null && u.unholyGoalie != null) return u.unholyGoalie.x;
		RingoSystem r = Find<RingoSystem>();
		if (r != null && r.ringoRoadRage != null) return r.ringoRoadRage.x;
		EnemyCyra c = Find<EnemyCyra>();
		if (c != null) return c.x;
		EnemySisters s = Find<EnemySisters>();
		if (s != null && s.status == "play") return s.x;
		return float.NaN;
	}

	[Fact]
	public void Scratch()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		StartLevel(Environment.GetEnvironmentVariable("SCRATCH_LEVEL") ?? "2-5a_misconducts");
		using (run)
		{
			output.WriteLine("loaded " + sw.ElapsedMilliseconds);
			run.main.gameData.godMode = true;
			game.SetWeapon(player, "m60", 999);
			string tGo = Environment.GetEnvironmentVariable("SCRATCH_GO");
			if (tGo != null)
			{
				string[] tP = tGo.Split(',');
				player.MoveToPoint(float.Parse(tP[0]), float.Parse(tP[1]), 1);
				run.Frames(5);
				Engine.Press(KeyCode.RightArrow);
			}
			Engine.Press(KeyCode.C);
			int n = int.Parse(Environment.GetEnvironmentVariable("SCRATCH_N") ?? "40");
			for (int i = 0; i < n; i++)
			{
				Engine.Release(KeyCode.C);
				Engine.Release(KeyCode.LeftArrow);
				Engine.Release(KeyCode.RightArrow);
				run.Frames(1);
				Engine.Press(KeyCode.C);
				for (int j = 0; j < 10; j++)
				{
					Face();
					run.Frames(10);
				}
				output.WriteLine(i + ": " + game.gameStatus + " ok" + game.okMove + " ps " + player.gameStatus + " R" + Input.GetKey(KeyCode.RightArrow) + " p " + player.locX + "," + player.locY + " h" + player.health + " " + Describe() + " " + run.Page + " " + sw.ElapsedMilliseconds);
			}
			foreach (string l in run.log) if (!l.Contains("no clip")) output.WriteLine(l);
		}
	}
}
