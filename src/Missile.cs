using UnityEngine;

// One missile of Ringo's air strike (RingoRoadRage): Start sends it down from the sky, inXOffset
// to the right of inTargetX, onto the road at inTargetX, where a TargetMarker shows it coming. It
// blows up there and hurts the players near. While the boss fight is paused for a cutscene a
// missile still falls, but its blast hurts nobody.
public class Missile
{
	private const float RoadY = 256f;
	private const float StartHeight = 320f;
	private const float Speed = 6f;
	private const int BlastRange = 80;
	private const int Damage = 40;
	private Game game;
	private SpriteObject missile;
	private TargetMarker marker;
	private bool active;
	private float x;
	private float y;
	private float targetX;
	private float speedX;
	private float speedY;
	private int fallTime;
	private int time;

	public Missile(Main inMain)
	{
		game = inMain.game;
		// Frame 77 of Ringo's sheet is the missile, nose down.
		missile = new SpriteObject(inMain, "Missile", inMain.gfx.GetLevelGfxFrame("Enemies/EnemyRingo", 77), 0, 0, inMain.gfx.levelSprite.transform, "Enemies1", 10, 1f, 1f, false);
		marker = new TargetMarker(inMain);
	}

	public void Start(int inXOffset, int inTargetX)
	{
		targetX = inTargetX;
		x = targetX + inXOffset;
		y = RoadY - StartHeight;
		float tDist = Mathf.Sqrt(inXOffset * inXOffset + StartHeight * StartHeight);
		fallTime = Mathf.CeilToInt(tDist / Speed);
		speedX = -inXOffset / (float)fallTime;
		speedY = StartHeight / fallTime;
		time = 0;
		active = true;
		missile.SetRotation((int)(Mathf.Atan2(inXOffset, StartHeight) * Mathf.Rad2Deg));
		missile.SetPos(x, y);
		missile.SetActive(true);
		marker.Start(targetX, RoadY);
	}

	public void DoPlay(bool inPaused)
	{
		if (!active)
		{
			return;
		}
		time++;
		x += speedX;
		y += speedY;
		missile.SetPos(x, y);
		marker.FrameEvent(1f - (float)time / fallTime);
		if (time % 3 == 0)
		{
			game.effects.AddEffect("smoke2", 4, x, y - 8f, 0f, 0f, 1, null, "Effects", 0);
		}
		if (time >= fallTime)
		{
			Explode(inPaused);
		}
	}

	private void Explode(bool inPaused)
	{
		active = false;
		missile.SetActive(false);
		marker.Stop();
		if (inPaused)
		{
			game.StartBigExplosion(targetX, RoadY - 10f, 2);
		}
		else
		{
			// Target 1: the players only.
			game.StartBigExplosion(new Hurt.Bomb(targetX, RoadY - 10f, BlastRange, 3, 1, Damage, false), 2);
		}
		game.BounceCam(0f, 6f);
	}

	public void Kill()
	{
		active = false;
		missile.Kill();
		marker.Kill();
	}
}
