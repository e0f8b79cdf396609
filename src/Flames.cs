/*
 * Runs a round-robin pool of 40 Flame objects and a list of the active ones. AddFlame takes the
 * next slot even if that flame is still burning, which restarts it. The slot goes into the list
 * only if it was free. FrameEvent first records how far each player moved since the last tick,
 * then calls RunFlame for each active flame and drops those that finish. RunFlame advances the
 * animation, carries player-held flames with their player, stops flames at walls and hurts every
 * 10 ticks. game.flamesOn and inUse stay true while any flame is in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Flames
{
	private Main main;

	private Game game;

	private Gfx gfx;

	private Flame[] flameArray;

	private List<Flame> inUseArray;

	private int inUseLength;

	private bool inUse;

	private Sprite[] frames;

	private int flameSortingOrder;

	private int flameLength = 40;

	private int flameNr = -1;

	private float[] lastPlayerX = new float[2];

	private float[] lastPlayerY = new float[2];

	private float[] playerMoveX = new float[2];

	private float[] playerMoveY = new float[2];

	private int[] playerDir = new int[2];

	public Flames(Main inMain)
	{
		main = inMain;
		gfx = main.gfx;
		game = main.game;
		// Ten frames. RunFlame clears a flame once frameNr passes 9.
		frames = gfx.GetEffectFrames(new int[10] { 226, 227, 93, 94, 95, 96, 97, 98, 99, 100 });
		flameArray = new Flame[flameLength];
		for (int i = 0; i < flameLength; i++)
		{
			flameArray[i] = new Flame(main);
		}
		inUseArray = new List<Flame>();
		inUseLength = 0;
		inUse = false;
	}

	public void AddFlame(float inX, float inY, int inDir, float inSpeedX, float inSpeedY, int inSource, int inTarget = 0, int inStartTime = 0, int inAngle = 0, bool inHurt = true)
	{
		// Wraps from slot 39 back to 0.
		flameNr++;
		if (flameNr >= flameLength)
		{
			flameNr = 0;
		}
		// Increases with each flame so newer ones sort above older ones. It returns to 0 when no
		// flames remain.
		flameSortingOrder++;
		Flame flame = flameArray[flameNr];
		// A slot that is still running is already in the list, so it is not added again.
		if (!flame.inUse)
		{
			inUseArray.Add(flame);
			inUseLength++;
		}
		flame.Start(inX, inY, inDir, inSpeedX, inSpeedY, frames[0], flameSortingOrder, inSource, inTarget, inStartTime, inAngle, inHurt);
		if (inUse)
		{
			return;
		}
		inUse = true;
		game.flamesOn = true;
		// Seeds the last positions when a burst begins, so the first movement delta is not taken
		// from an old position.
		if (game.playerOnA)
		{
			lastPlayerX[0] = game.player.locX;
			lastPlayerY[0] = game.player.avatar.GetPlayerTopY() + 18f;
		}
		if (game.playerOnB)
		{
			lastPlayerX[1] = game.playerB.locX;
			lastPlayerY[1] = game.playerB.avatar.GetPlayerTopY() + 18f;
		}
	}

	public void FrameEvent(bool inHurt = true)
	{
		if (game.playerOnA)
		{
			float playerTopY = game.player.avatar.GetPlayerTopY() + 18f;
			playerMoveX[0] = game.player.locX - lastPlayerX[0];
			playerMoveY[0] = playerTopY - lastPlayerY[0];
			lastPlayerX[0] = game.player.locX;
			lastPlayerY[0] = playerTopY;
			playerDir[0] = game.player.playerDir;
		}
		else
		{
			playerMoveX[0] = 0f;
			playerMoveY[0] = 0f;
			playerDir[0] = 0;
		}
		if (game.playerOnB)
		{
			float playerBTopY = game.playerB.avatar.GetPlayerTopY() + 18f;
			playerMoveX[1] = game.playerB.locX - lastPlayerX[1];
			playerMoveY[1] = playerBTopY - lastPlayerY[1];
			lastPlayerX[1] = game.playerB.locX;
			lastPlayerY[1] = playerBTopY;
			playerDir[1] = game.playerB.playerDir;
		}
		else
		{
			playerMoveX[1] = 0f;
			playerMoveY[1] = 0f;
			playerDir[1] = 0;
		}
		for (int i = 0; i < inUseLength; i++)
		{
			if (!RunFlame(inUseArray[i], inHurt))
			{
				// Stepping i back keeps the loop on the element that moved into this index.
				inUseArray.RemoveAt(i);
				i--;
				inUseLength--;
				if (inUseLength == 0)
				{
					inUse = false;
					game.flamesOn = false;
					flameSortingOrder = 0;
				}
			}
		}
	}

	private bool RunFlame(Flame f, bool inHurt = true)
	{
		f.time++;
		if (f.time == 2)
		{
			f.sprite.SetActive(value: true);
		}
		// frameNr rises by at most one per tick: 1 at time 6, up to 10 at time 60, when the flame
		// clears. After time jumps, for example to 30 on a wall hit, frames catch up one per tick.
		if ((int)(f.time / 6f) > f.frameNr)
		{
			f.frameNr++;
			if (f.frameNr > 9)
			{
				f.Clear();
				return false;
			}
			f.renderer.sprite = frames[f.frameNr];
		}
		float x = f.x;
		float y = f.y;
		if (f.playerNr > 0)
		{
			int playerIndex = f.playerNr - 1;
			// A flame follows its player only while the player faces the flame's direction.
			// Turning releases it.
			if (playerDir[playerIndex] == f.dir)
			{
				f.x += playerMoveX[playerIndex];
				if (f.time < 5)
				{
					f.y = lastPlayerY[playerIndex];
				}
				else
				{
					// For the first four ticks y sticks to the player. After that, vertical
					// following fades. For example, time 25 gives 1 − 20/40 = 0.5, and from time
					// 45 the share is 0.
					float followShare = 1f - (f.time - 5) / 40f;
					if (followShare < 0f)
					{
						followShare = 0f;
					}
					f.y += playerMoveY[playerIndex] * followShare;
				}
				if (f.playerNr == 1)
				{
					// Letting go of shoot releases the flame, which keeps the player's last x
					// movement as speed.
					if (!game.shootKey && game.shootHold == 0)
					{
						f.playerNr = 0;
						f.speedX += playerMoveX[playerIndex];
					}
				}
				else if (f.playerNr == 2 && !game.shootKeyB && game.shootHoldB == 0)
				{
					f.playerNr = 0;
					f.speedX += playerMoveX[playerIndex];
				}
			}
			else
			{
				f.playerNr = 0;
			}
		}
		// speedX moves along angle. At angle 0 only x changes, and at 90 y decreases by speedX.
		f.x += f.speedX * Mathf.Cos(Mathf.Deg2Rad * f.angle);
		f.y -= f.speedX * Mathf.Sin(Mathf.Deg2Rad * f.angle);
		if (game.IsLocHitWall(f.x, f.y))
		{
			// The tile effect uses x and y divided by 16. time jumps to at least 30, which
			// shortens the flame's life. x goes back to its value before this step. If that point
			// is still inside a wall, x steps back against dir up to 32 pixels.
			game.effects.AddTileEffect((int)f.x / 16, (int)f.y / 16, 180);
			if (f.time < 30)
			{
				f.time = 30;
			}
			f.x = x;
			if (game.IsLocHitWall(f.x, f.y))
			{
				for (int i = 0; i < 32; i++)
				{
					f.x -= f.dir;
					if (!game.IsLocHitWall(f.x, f.y))
					{
						break;
					}
				}
			}
			f.speedX = 0f;
			if (f.playerNr > 0)
			{
				if (f.speedY < 0f)
				{
					// Player-held flames keep the sign of their vertical drift at 0.5. Free flames
					// get −0.2.
					f.speedY = -0.5f;
				}
				else if (f.speedY > 0f)
				{
					f.speedY = 0.5f;
				}
			}
			else
			{
				f.speedY = -0.2f;
			}
			f.playerNr = 0;
		}
		else if (game.GetMoveObjectRect(f.x, f.y) != game.nullRect)
		{
			// Hitting a moving object's rect only undoes this tick's x step.
			f.x = x;
		}
		// Integer division: 0 for ticks 0–19, 1 for 20–39 and 2 for 40–59. The drift has no effect
		// at first, then grows in steps.
		float driftSteps = f.time / 20;
		// The drift runs at right angles to angle.
		f.x += f.speedY * driftSteps * Mathf.Sin(Mathf.Deg2Rad * f.angle);
		f.y -= f.speedY * driftSteps * Mathf.Cos(Mathf.Deg2Rad * f.angle);
		if (game.IsLocHitWall(f.x, f.y))
		{
			game.effects.AddTileEffect((int)f.x / 16, (int)f.y / 16, 180);
			f.playerNr = 0;
			f.y = y;
			f.x -= f.dir * 2;
		}
		f.UpdatePos();
		f.hurtTime++;
		if (f.hurtTime >= 10)
		{
			f.hurtTime = 0;
			if (f.hurt && inHurt)
			{
				// The first value is 10 for frames 0–7 and 2 for the last two frames. Both the
				// flame's hurt flag and inHurt must be true.
				game.DoBeHurt(new Hurt.Flame((f.frameNr < 8) ? 10 : 2, f.x, f.y, f.target, f.source));
			}
		}
		return true;
	}

	public void Reset()
	{
		// Hides every active flame without running it and empties the list.
		if (inUse)
		{
			for (int i = 0; i < inUseLength; i++)
			{
				inUseArray[i].Clear();
			}
			inUseArray.Clear();
			inUse = false;
			inUseLength = 0;
			flameSortingOrder = 0;
			game.flamesOn = false;
		}
	}
}
