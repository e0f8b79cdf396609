using UnityEngine;

// 2-5: the lift up to the arena, on the ground at the end of the street (a move object that
// carries the players). A player standing on it a moment starts the ride: the controls lock, the
// goalie's speech starts (toElevator.StartElevator) and the lift climbs slowly while it plays;
// UnholyToElevator then fades to the arena (2-5a).
public class UnholyElevator : GeneralObject
{
	private const int Width = 96;
	private const int Height = 8;
	private const int WaitFrames = 30;
	private const int Rise = 320;
	private const float Speed = 0.4f;
	private UnholyToElevator toElevator;
	private GameObject platform;
	private string status = "wait";
	private int wait;
	private float topY;

	public UnholyElevator(Main inMain, UnholyToElevator inToElevator)
	{
		SetGeneralVars(inMain, 3800, 900);
		toElevator = inToElevator;
		moveVersion = "elevator";
		// It stands on the first ground below.
		for (int tY = (int)y; tY < gfx.levelHeight; tY += game.tileSize)
		{
			if (game.IsLocGround((int)x, tY))
			{
				y = tY / game.tileSize * game.tileSize;
				break;
			}
		}
		topY = y - Rise;
		SetMargins(Width, 64);
		platform = gfx.MakeGameObject("UnholyElevator", null, (int)x - Width / 2, (int)y, gfx.levelSprite.transform, "Walls", 5);
		gfx.SetSprite(platform, gfx.GetLevelGfxFrame("LevelObjects/Elevator", 0));
		platform.transform.localScale = new Vector3(Width / 64f, 1f, 1f);
		platform.SetActive(false);
		hitRect = new Rect(x - Width / 2, y, Width, Height);
	}

	public override void ActivateObject()
	{
		platform.SetActive(true);
		game.AddMoveObject(this);
	}

	public override void InactivateObject()
	{
		platform.SetActive(false);
		game.RemoveMoveObject(this);
	}

	public override void DoFrameEvent()
	{
		if (status == "wait")
		{
			wait = (OnBoard(game.playerOnA, game.player) || OnBoard(game.playerOnB, game.playerB)) ? wait + 1 : 0;
			if (wait >= WaitFrames)
			{
				status = "ride";
				keepActive = true;
				game.SetMoveOK(false, true);
				toElevator.StartElevator();
			}
		}
		else if (status == "ride" && y > topY)
		{
			y = Mathf.Max(y - Speed, topY);
			gfx.SetPosY(platform, y);
			hitRect.y = y;
		}
	}

	private bool OnBoard(bool inOn, Player inPlayer)
	{
		return inOn && inPlayer.InPlay() && Mathf.Abs(inPlayer.locX - x) < Width / 2 && Mathf.Abs(inPlayer.locY - y) < 2f;
	}

	// Players on the platform ride with it (Game.CheckMoveObjects, each step of each player).
	public override void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
	{
		if (Mathf.Abs(inX - x) > Width / 2 || inY < inTempY || inY < y - Speed - 2f || inTempY > y + Speed + 2f)
		{
			return;
		}
		inPlayer.MovePlayer(inX, y, 0f, 0f, moveVersion);
	}

	public override void Kill()
	{
		isOK = false;
		game.RemoveMoveObject(this);
		Object.Destroy(platform);
		toElevator = null;
	}
}
