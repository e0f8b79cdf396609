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
			Engine.Press(KeyCode.C);
			for (int i = 0; i < 40; i++)
			{
				run.Frames(100);
				output.WriteLine(i + ": " + game.gameStatus + " p " + player.locX + "," + player.locY + " " + sw.ElapsedMilliseconds);
			}
			foreach (string l in run.log) if (!l.Contains("no clip")) output.WriteLine(l);
		}
	}
}
