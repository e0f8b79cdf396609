using UnityEngine;

// The goalie's thrown club: Start throws it from his hand, spinning, towards the arena wall at
// inTargetX; on the way it knocks down the players it meets (the crowd cheers). It sticks in the
// wall until he pulls it out (DoDebris, then Stop hides it).
public class UnholyClub
{
	private const float Speed = 9f;
	private const int Damage = 30;
	private Game game;
	private Snd snd;
	private UnholySystem unholySystem;
	private SpriteObject club;
	private string status = "idle";
	private float x;
	private float y;
	private float targetX;
	private int dir;
	private int time;
	private Rect hurtRect = new Rect(0f, 0f, 36f, 16f);

	public UnholyClub(Main inMain, UnholySystem inUnholySystem)
	{
		game = inMain.game;
		snd = inMain.snd;
		unholySystem = inUnholySystem;
		// Frame 113 of the goalie's sheet is the club.
		club = new SpriteObject(inMain, "UnholyClub", unholySystem.unholyGoalie.frames[113], 0, 0, inMain.gfx.levelSprite.transform, "Enemies1", 5, 1f, 1f, false);
	}

	public void Start(float inX, float inY, float inTargetX, int inDir)
	{
		x = inX;
		y = inY;
		targetX = inTargetX;
		dir = (inDir < 0) ? -1 : 1;
		time = 0;
		status = "fly";
		club.SetDir(dir, false);
		club.SetRotation(0);
		club.SetPos(x, y);
		club.SetActive(true);
		snd.PlayLevelGameSound("StaffThrow", x - game.GetPlayerCenterX(), 1f);
	}

	public void FrameEvent()
	{
		if (status != "fly")
		{
			return;
		}
		time++;
		x += Speed * dir;
		if ((dir == 1 && x >= targetX) || (dir == -1 && x <= targetX))
		{
			x = targetX;
			status = "stuck";
			club.SetRotation(0);
			snd.PlayLevelGameSound("StaffImpact", x - game.GetPlayerCenterX(), 1f);
			game.BounceCam(3 * dir, 6f);
			DoDebris();
		}
		else
		{
			club.SetRotation(-time * 40 * dir);
		}
		club.SetPos(x, y);
		hurtRect.x = x - hurtRect.width / 2f;
		hurtRect.y = y - hurtRect.height / 2f;
		if (status == "fly" && game.CheckRectHurtPlayers(hurtRect, dir, 4f, -4f, Damage))
		{
			unholySystem.unholyGoalie.StartCheer();
		}
	}

	// Bits of the wall where the club is stuck.
	public void DoDebris()
	{
		for (int i = 0; i < 6; i++)
		{
			game.flyingObjects.StartDebris(Random.Range(4, 7), x, y, -dir * Random.Range(1f, 3f), -Random.Range(1f, 4f), 0, 0, 480);
		}
	}

	public void Stop()
	{
		status = "idle";
		club.SetActive(false);
	}

	public void Kill()
	{
		club.Kill();
		unholySystem = null;
	}
}
