using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

public class PlayTests
{
	private readonly ITestOutputHelper output;

	public PlayTests(ITestOutputHelper inOutput)
	{
		output = inOutput;
	}

	private static GameRun StartLevel(string inLevel)
	{
		GameRun run = new GameRun();
		GameData tData = run.main.gameData;
		tData.players = 1;
		tData.player1Character = Character.Mamba;
		tData.Difficulty = 1;
		run.main.mainMenu.StartLoadLevel(inLevel);
		run.RunUntil(() => run.Page == null && run.main.game != null && run.main.game.gameStatus == "play", 900, "play");
		return run;
	}

	void P(GameRun run, string s)
	{
		Player p = run.main.game.player;
		output.WriteLine(s + ": " + p.locX + "," + p.locY + " st=" + p.gameStatus + " anim=" + p.animCurrent + " hp=" + p.health + " w=" + p.weaponId + "/" + p.weaponAmmo + " bullets=" + run.main.game.bulletLength);
	}

	void Hold(GameRun run, KeyCode k, int n) { Engine.Press(k); run.Frames(n); Engine.Release(k); run.Frames(1); }

	[Fact]
	public void Scratch()
	{
		using (GameRun run = StartLevel("alpha_test1"))
		{
			Game g = run.main.game;
			P(run, "start");
			Hold(run, KeyCode.V, 10); P(run, "jump up");
			run.Frames(40); P(run, "landed");
			Engine.Press(KeyCode.RightArrow); run.Frames(5); Engine.Press(KeyCode.DownArrow); run.Frames(3); P(run, "slide"); run.Frames(30);
			Engine.Release(KeyCode.DownArrow); Engine.Release(KeyCode.RightArrow); run.Frames(5); P(run, "after slide");
			Hold(run, KeyCode.B, 5); P(run, "dash");
			run.Frames(20);
			foreach (var o in g.objectArray) output.WriteLine("active " + o.GetType().Name + " " + o.x + "," + o.y + " hp=" + o.health);
			// walk to crate
			Engine.Press(KeyCode.RightArrow); run.Frames(60); Engine.Release(KeyCode.RightArrow); run.Frames(10); P(run, "at crate?");
			Hold(run, KeyCode.UpArrow, 10); P(run, "cover"); output.WriteLine("hide " + g.player.hideVal);
			Engine.Press(KeyCode.UpArrow); run.Frames(2); P(run, "cover2"); output.WriteLine("hide " + g.player.hideVal); Engine.Release(KeyCode.UpArrow); run.Frames(2);
			Hold(run, KeyCode.C, 2); run.Frames(30); P(run, "kick"); output.WriteLine("crate " + GameObject.Find("Crate1").GetComponent<SpriteRenderer>().sprite?.name);
			Hold(run, KeyCode.LeftArrow, 30); run.Frames(10); P(run, "back");
			Hold(run, KeyCode.RightArrow, 1); run.Frames(10); P(run, "turned");
			Engine.Press(KeyCode.DownArrow);
			for (int i = 0; i < 12; i++) { Engine.Press(KeyCode.C); run.Frames(2); Engine.Release(KeyCode.C); output.WriteLine("b " + g.bulletLength + " " + (g.bulletLength>0? g.bulletArray[0].x+","+g.bulletArray[0].y:"") + " duck=" + g.player.IsDucking()); run.Frames(30); output.WriteLine("crate " + GameObject.Find("Crate1")?.GetComponent<SpriteRenderer>().sprite?.name + " " + GameObject.Find("Crate3")?.GetComponent<SpriteRenderer>().sprite?.name + " fires " + g.objectLength); }
			Engine.Release(KeyCode.DownArrow);
			P(run, "shot");
			foreach (var o in g.objectArray) output.WriteLine("active " + o.GetType().Name + " " + o.x + "," + o.y + " hp=" + o.health);
			foreach (var l in run.log.Distinct()) output.WriteLine("LOG " + l);
		}
	}
}
