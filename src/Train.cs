using System.Collections.Generic;
using UnityEngine;

// The trains of a level, one run per action in the order added: when a player walks into the
// action's rect, a train of an engine and inCars cars comes in from inStartX on the rails at
// inTrackY, driving left. "pass" runs through at full speed; "stop" brakes to a halt with its front
// at inStopX, sends out the enemies waiting for inName (Game.StartEnemiesFromAnim) and the event
// inEvent, waits inWait steps and leaves. A run ends when the train has left the screen on the
// left. inDoorX (where the doors are in the art) is not needed here. A moving train knocks down and
// hurts the players it runs into.
public class Train : GeneralObject
{
	private const int CarWidth = 128;
	private const int CarHeight = 64;
	private const float PassSpeed = 10f;
	private const float StopSpeed = 6f;

	private class Action
	{
		public string kind;
		public Rect rect;
		public float startX;
		public int trackY;
		public float stopX;
		public int wait;
		public string name;
		public int cars;
		public string doorEvent;
	}

	private List<Action> actions = new List<Action>();
	private int actionNr;
	private Action run;
	private string status = "wait";
	private int time;
	private float speedX;
	private float length;
	private List<GameObject> cars = new List<GameObject>();

	public Train(Main inMain)
	{
		SetGeneralVars(inMain, 0, 0);
		keepActive = true;
	}

	public void AddAction(string inKind, Rect inRect, float inStartX, int inTrackY, float inStopX, float inDoorX, int inWait, string inName, int inCars, string inEvent = default)
	{
		Action tA = new Action();
		tA.kind = inKind;
		tA.rect = inRect;
		tA.startX = inStartX;
		tA.trackY = inTrackY;
		tA.stopX = inStopX;
		tA.wait = inWait;
		tA.name = inName;
		tA.cars = inCars;
		tA.doorEvent = inEvent;
		actions.Add(tA);
	}

	public override void DoFrameEvent()
	{
		if (status == "wait")
		{
			if (actionNr < actions.Count && (IsIn(game.playerOnA, game.player) || IsIn(game.playerOnB, game.playerB)))
			{
				StartRun(actions[actionNr++]);
			}
			return;
		}
		if (status == "stopped")
		{
			if (++time >= run.wait)
			{
				status = "leave";
			}
			return;
		}
		if (status == "stop")
		{
			// Brakes over the last 120 pixels.
			speedX = -Mathf.Clamp((x - run.stopX) / 20f, 1f, StopSpeed);
			if (x + speedX <= run.stopX)
			{
				Move(run.stopX - x);
				speedX = 0f;
				status = "stopped";
				time = 0;
				if (run.name != null)
				{
					game.StartEnemiesFromAnim(run.name);
				}
				if (run.doorEvent != null)
				{
					game.EventCallActiveObjects(run.doorEvent);
				}
				return;
			}
		}
		else if (status == "leave")
		{
			speedX = Mathf.Max(speedX - 0.1f, -PassSpeed);
		}
		Move(speedX);
		HurtPlayers(game.playerOnA, game.player);
		HurtPlayers(game.playerOnB, game.playerB);
		if (status != "stop" && !InView())
		{
			EndRun();
		}
	}

	private bool IsIn(bool inOn, Player inPlayer)
	{
		return inOn && inPlayer.InPlay(false, true) && actions[actionNr].rect.Contains(new Vector2(inPlayer.locX, inPlayer.locY - 1f));
	}

	private void StartRun(Action inA)
	{
		run = inA;
		x = inA.startX;
		y = inA.trackY;
		length = (inA.cars + 1) * CarWidth;
		status = inA.kind == "pass" ? "pass" : "stop";
		speedX = inA.kind == "pass" ? -PassSpeed : -StopSpeed;
		for (int i = 0; i <= inA.cars; i++)
		{
			GameObject tCar = gfx.MakeGameObject("Train", null, (int)x + i * CarWidth, (int)y - CarHeight, gfx.levelSprite.transform, "Walls", 20);
			gfx.SetSprite(tCar, gfx.GetLevelGfxFrame("LevelObjects/Train", i == 0 ? 0 : 1));
			cars.Add(tCar);
		}
		snd.PlayGameSound("Train");
	}

	private void Move(float inSpeedX)
	{
		x += inSpeedX;
		for (int i = 0; i < cars.Count; i++)
		{
			gfx.SetPosX(cars[i], x + i * CarWidth);
		}
	}

	// Some part of the train on the screen, or still to come onto it.
	private bool InView()
	{
		return x + length > game.camX / myRes - 80f;
	}

	private void HurtPlayers(bool inOn, Player inPlayer)
	{
		if (!inOn || !inPlayer.InPlay() || speedX > -1f)
		{
			return;
		}
		if (inPlayer.locX > x - 4f && inPlayer.locX < x + length && inPlayer.locY > y - CarHeight && inPlayer.locY <= y)
		{
			inPlayer.SetHit(-1, 6f, -5f, 1, false, 3, true);
		}
	}

	private void EndRun()
	{
		ClearCars();
		status = "wait";
		if (actionNr >= actions.Count)
		{
			Kill();
		}
	}

	private void ClearCars()
	{
		foreach (GameObject tCar in cars)
		{
			UnityEngine.Object.Destroy(tCar);
		}
		cars.Clear();
	}

	public override void Kill()
	{
		isOK = false;
		ClearCars();
	}
}
