using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

public class DeathTests
{
	private readonly ITestOutputHelper output;
	public DeathTests(ITestOutputHelper o) { output = o; }

	[Fact]
	public void Scratch()
	{
		using (GameRun run = new GameRun())
		{
			GameData tData = run.main.gameData;
			tData.players = 1;
			tData.player1Character = Character.Mamba;
			tData.Difficulty = 1;
			run.main.mainMenu.StartLoadLevel("alpha_test1");
			run.RunUntil(() => run.Page == null && run.main.game != null && run.main.game.gameStatus == "play", 900, "play");
			Game g = run.main.game;
			Engine.Press(KeyCode.RightArrow);
			run.RunUntil(() => g.player.locX > 262, 300, "past the checkpoint");
			Engine.Release(KeyCode.RightArrow);
			run.Frames(2);
			for (int i = 0; i < 6; i++) { g.player.SetHit(1, 0, 0, 1, true); }
			string last = "";
			for (int i = 0; i < 400; i++) {
				try { run.Frames(1); } catch (Exception e) { output.WriteLine("EXC at " + i + ": " + e); break; }
				string s = g.gameStatus + " p=" + g.player.gameStatus + " " + run.Page;
				if (s != last) { output.WriteLine(i + ": " + s + " x=" + g.player.locX); last = s; }
			}
		}
	}
}
