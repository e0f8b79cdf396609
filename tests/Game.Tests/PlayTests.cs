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
		output.WriteLine(s + ": " + p.locX + "," + p.locY + " st=" + p.gameStatus + " anim=" + p.animCurrent + " hp=" + p.health + " w=" + p.weaponId + "/" + p.weaponAmmo + " sw=" + p.swapWeaponId + "/" + p.swapWeaponAmmo + " t=" + p.throwId + "/" + p.throwAmmo + " bullets=" + run.main.game.bulletLength);
	}

	void Hold(GameRun run, KeyCode k, int n) { Engine.Press(k); run.Frames(n); Engine.Release(k); run.Frames(1); }
	void WalkTo(GameRun run, float x) {
		Player p = run.main.game.player;
		KeyCode k = x > p.locX ? KeyCode.RightArrow : KeyCode.LeftArrow;
		Engine.Press(k);
		run.RunUntil(() => Math.Abs(p.locX - x) < 3, 600, "walk to " + x);
		Engine.Release(k); run.Frames(8);
	}

	[Fact]
	public void Scratch4()
	{
		using (GameRun run = StartLevel("alpha_test1"))
		{
			Game g = run.main.game;
			Main m = run.main;
			Player p = g.player;
			string[] ws = "shotgun uzi m60 ak47 m2 sawedoff law flamer thumper baseball crowbar hockeystick minigun aug pounder howitzer grenadelauncher blaster gatlinglaser wrench autoshotgun stratocaster katana katanamono wallgun mac".Split(' ');
			foreach (string w in ws) {
				g.SetWeapon(p, w, 20);
				Engine.Press(KeyCode.C); run.Frames(60); Engine.Release(KeyCode.C); run.Frames(40);
				output.WriteLine(w + " ammo " + p.weaponAmmo + " w " + p.weaponId + " flames " + g.flamesOn);
			}
			string[] ts = "grenade shuriken sentrygun c4 boomerang knife tomahawk cluster molotov".Split(' ');
			foreach (string t in ts) {
				g.SetThrowable(p, t, 3);
				Hold(run, KeyCode.Z, 2); run.Frames(100);
				if (t == "c4") { P(run, "c4 placed " + p.holdRemote); Hold(run, KeyCode.Z, 2); run.Frames(10); P(run, "c4 off " + p.holdRemote); }
				output.WriteLine(t + " ammo " + p.throwAmmo + " id " + p.throwId);
			}
			run.Frames(400);
			P(run, "end");
			foreach (var l in run.log.Distinct()) output.WriteLine("LOG " + l);
		}
	}

	[Fact]
	public void Scratch3()
	{
		using (GameRun run = StartLevel("alpha_test1"))
		{
			Game g = run.main.game;
			Main m = run.main;
			Player p = g.player;
			DestructableWall w = new DestructableWall(m, 200, 416, DestructableWall.Version.WoodenPassage);
			g.AddLevelObject(w); run.Frames(5);
			Engine.Press(KeyCode.RightArrow); run.Frames(60); Engine.Release(KeyCode.RightArrow); run.Frames(5);
			P(run, "at passage"); output.WriteLine("action interact " + g.actionButton.interactOn + " hp " + w.health);
			Hold(run, KeyCode.X, 3); run.Frames(30);
			P(run, "kicked"); output.WriteLine("hp " + w.health);
			Engine.Press(KeyCode.RightArrow); run.Frames(40); Engine.Release(KeyCode.RightArrow); run.Frames(5);
			P(run, "through");
			foreach (var l in run.log.Distinct()) output.WriteLine("LOG " + l);
		}
	}

	[Fact]
	public void Scratch2()
	{
		using (GameRun run = StartLevel("alpha_test1"))
		{
			Game g = run.main.game;
			Main m = run.main;
			Player p = g.player;
			// knife throw at crate 320
			Hold(run, KeyCode.Z, 2); run.Frames(40); P(run, "knife");
			output.WriteLine("hurt " + typeof(Crate).GetField("hurt", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(g.objectArray.First(o => o is Crate)));
			Hold(run, KeyCode.Z, 2); run.Frames(40); P(run, "knife again (cooldown)");
			run.Frames(150);
			Hold(run, KeyCode.Z, 2); run.Frames(40); P(run, "knife 3");
			output.WriteLine("hurt " + typeof(Crate).GetField("hurt", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(g.objectArray.First(o => o is Crate)));
			// grenade pickup next to player
			m.gfx.GetPickup("grenade", p.locX + 20, p.locY, 0, "", 2, 1); run.Frames(5);
			WalkTo(run, p.locX + 20); run.Frames(5);
			Hold(run, KeyCode.X, 2); run.Frames(5); P(run, "grenade taken");
			Hold(run, KeyCode.Z, 2); run.Frames(120); P(run, "grenade thrown");
			output.WriteLine("hurt " + typeof(Crate).GetField("hurt", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(g.objectArray.First(o => o is Crate)));
			m.gfx.GetPickup("molotov", p.locX + 20, p.locY, 0, "", 1, 1); run.Frames(5);
			WalkTo(run, p.locX + 20); run.Frames(5);
			Hold(run, KeyCode.X, 2); run.Frames(5); P(run, "molotov taken");
			Hold(run, KeyCode.Z, 2); run.Frames(40); P(run, "molotov thrown");
			output.WriteLine("hurt " + typeof(Crate).GetField("hurt", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(g.objectArray.First(o => o is Crate)));
			run.Frames(200);
			output.WriteLine("hurt " + typeof(Crate).GetField("hurt", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(g.objectArray.First(o => o is Crate)));
			// medkit and score and stash
			p.SetHealth(2);
			m.gfx.GetPickup("medkitfull", p.locX - 30, p.locY, 0, "", 0, 1); run.Frames(5);
			WalkTo(run, p.locX - 30); run.Frames(5); P(run, "medkit");
			m.gfx.GetPickup("score", p.locX - 30, p.locY, 3, "", 0, 1); run.Frames(5);
			WalkTo(run, p.locX - 30); run.Frames(5); output.WriteLine("score " + g.player1Score);
			m.gfx.GetPickup("stash", p.locX + 30, p.locY, 0, "", 2, 1); run.Frames(5);
			WalkTo(run, p.locX + 30); run.Frames(5); output.WriteLine("continues " + g.continues + " stash " + g.stashTaken[1]);
			// pit
			int pit = Array.IndexOf(g.level.levelMaterial, 99) % g.level.tileLengthX;
			p.MoveToPoint(pit * 16 - 40, p.locY, 1); run.Frames(5);
			Engine.Press(KeyCode.RightArrow); run.Frames(40); Engine.Release(KeyCode.RightArrow);
			P(run, "pit");
			run.Frames(60); output.WriteLine("game " + g.gameStatus);
			run.Frames(400); output.WriteLine("game " + g.gameStatus); P(run, "restart");
			foreach (var l in run.log.Distinct()) output.WriteLine("LOG " + l);
		}
	}

	[Fact]
	public void Scratch()
	{
		using (GameRun run = StartLevel("alpha_test1"))
		{
			Game g = run.main.game;
			Engine.Press(KeyCode.DownArrow);
			for (int i = 0; i < 20; i++) { Hold(run, KeyCode.C, 2); run.Frames(30); }
			Engine.Release(KeyCode.DownArrow);
			P(run, "shot crate");
			foreach (var o in g.objectArray) output.WriteLine("active " + o.GetType().Name + " " + o.x + "," + o.y + " hp=" + o.health);
			WalkTo(run, 360);
			P(run, "at barrel");
			Engine.Press(KeyCode.DownArrow);
			for (int i = 0; i < 10; i++) { Hold(run, KeyCode.C, 2); run.Frames(30); }
			Engine.Release(KeyCode.DownArrow);
			P(run, "shot barrel");
			foreach (var o in g.objectArray) output.WriteLine("active " + o.GetType().Name + " " + o.x + "," + o.y + " hp=" + o.health);
			run.Frames(100); P(run, "after");
			// platform pickup
			WalkTo(run, 470);
			Engine.Press(KeyCode.RightArrow); Engine.Press(KeyCode.V); run.Frames(30); Engine.Release(KeyCode.V); Engine.Release(KeyCode.RightArrow); run.Frames(30);
			P(run, "on platform?");
			WalkTo(run, 520);
			Hold(run, KeyCode.X, 2); run.Frames(10);
			P(run, "took?");
			Hold(run, KeyCode.X, 2); run.Frames(10); P(run, "swap");
			Hold(run, KeyCode.X, 2); run.Frames(10); P(run, "swap back");
			for (int i = 0; i < 30; i++) { Hold(run, KeyCode.C, 2); run.Frames(66); }
			P(run, "emptied");
			foreach (var o in g.objectArray) output.WriteLine("active " + o.GetType().Name + " " + o.x + "," + o.y + " hp=" + o.health);
			foreach (var l in run.log.Distinct()) output.WriteLine("LOG " + l);
		}
	}
}
