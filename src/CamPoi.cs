using System.Collections.Generic;
using UnityEngine;

// Camera points of interest. While the players' centre is inside an entry's rect (for at least
// startTime frames) the camera is pushed by its move, in world units; mode "range" scales the push
// with the centre's x, from none at x1 to full at x2. The push follows its target by a
// duration-th of the gap a frame. alt 1 keeps the push once reached. Writes game.camPoiX (screen
// pixels, as camX) and game.camPoiY (world units, as camY). The version of Add is not used.
public class CamPoi
{
	private class Poi
	{
		public Rect rect;
		public string mode;
		public float moveX;
		public float moveY;
		public int duration;
		public int startTime;
		public float x1;
		public float x2;
		public int alt;
		public int time;
		public bool kept;
	}

	private Main main;
	private List<Poi> pois = new List<Poi>();
	private Vector2 push;
	private Vector2 target;
	private int duration = 1;

	public CamPoi(Main inMain)
	{
		main = inMain;
	}

	public void Add(Rect inRect, string inMode, float inMoveX, float inMoveY, int inVersion, int inDuration, int inStartTime, float inX1, float inX2, int inAlt)
	{
		Poi tPoi = new Poi();
		tPoi.rect = inRect;
		tPoi.mode = inMode;
		tPoi.moveX = inMoveX;
		tPoi.moveY = inMoveY;
		tPoi.duration = inDuration;
		tPoi.startTime = inStartTime;
		tPoi.x1 = inX1;
		tPoi.x2 = inX2;
		tPoi.alt = inAlt;
		pois.Add(tPoi);
	}

	public void Clear()
	{
		pois.Clear();
		InitLevel();
	}

	public void InitLevel()
	{
		push = Vector2.zero;
		target = Vector2.zero;
		duration = 1;
		foreach (Poi tPoi in pois)
		{
			tPoi.time = 0;
			tPoi.kept = false;
		}
	}

	public void FrameEvent()
	{
		UpdateTarget();
		push += (target - push) / Mathf.Max(1, duration);
		Apply();
	}

	public void Instant()
	{
		UpdateTarget();
		push = target;
		Apply();
	}

	private void UpdateTarget()
	{
		Game tGame = main.game;
		Vector2 tCenter = new Vector2(tGame.GetPlayerCenterX(), tGame.GetPlayerCenterY());
		target = Vector2.zero;
		foreach (Poi tPoi in pois)
		{
			if (tPoi.rect.Contains(tCenter))
			{
				tPoi.time++;
			}
			else
			{
				tPoi.time = 0;
			}
			if (tPoi.time > tPoi.startTime || tPoi.kept)
			{
				float tPart = 1f;
				if (tPoi.mode == "range" && tPoi.x2 != tPoi.x1)
				{
					tPart = Mathf.Clamp01((tCenter.x - tPoi.x1) / (tPoi.x2 - tPoi.x1));
				}
				target = new Vector2(tPoi.moveX * tPart, tPoi.moveY * tPart);
				duration = tPoi.duration;
				tPoi.kept = tPoi.alt == 1;
				return;
			}
		}
	}

	private void Apply()
	{
		main.game.camPoiX = push.x * main.gfx.myRes;
		main.game.camPoiY = push.y;
	}
}
