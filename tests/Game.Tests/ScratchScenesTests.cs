using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

public class ScratchScenesTests
{
	private readonly ITestOutputHelper output;
	public ScratchScenesTests(ITestOutputHelper o) { output = o; }
	private static string Message() { GameObject tObj = GameObject.Find("Message"); return tObj == null ? null : tObj.GetComponent<SpriteRenderer>().sprite.name; }

	[Fact]
	public void Scratch()
	{
		using (GameRun run = new GameRun())
		{
			GameData tData = run.main.gameData;
			tData.players = 1; tData.player1Character = Character.Mamba; tData.Difficulty = 1;
			run.main.mainMenu.StartLoadLevel("1-1_hoodlum");
			run.RunUntil(() => run.Page == null && run.main.game != null && run.main.game.gameStatus == "play", 900, "play");
			Game g = run.main.game;
			for (int i = 0; i < 900; i++) {
				if (i == 440) Engine.Press(KeyCode.RightArrow);
				if (i == 610) Engine.Press(KeyCode.V);
				if (i == 635) Engine.Release(KeyCode.V);
				if (i == 770) Engine.Press(KeyCode.V);
				if (i == 795) Engine.Release(KeyCode.V);
				if (i == 805) Engine.Release(KeyCode.RightArrow);
				run.Frames(1);
				if (i % 10 == 0 && i > 430) output.WriteLine(i + " x " + g.player.locX + " y " + g.player.locY + " h " + g.player.health + " msg " + Message());
			}
		}
	}
}
