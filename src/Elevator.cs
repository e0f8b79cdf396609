using UnityEngine;

// A lift platform (a move object of kind "elevator") between two stops: its top stop y and inRange
// below it (or the floor of the shaft). A player standing on it a moment sends it to the other
// stop; a player waiting at the other stop calls it over. inWidth is in 32-pixel pieces;
// inAtBottom starts it at the lower stop; inAuto keeps it going between the stops by itself.
public class Elevator : GeneralObject
{
	private const int Height = 8;
	private const int WaitFrames = 30;
	private float topY;
	private float bottomY;
	private float toY;
	private float speed;
	private int width;
	private bool auto;
	private int wait;
	private bool ridden;
	private GameObject platform;

	public void SetVars(Main inMain, int inX, int inY, int inRange, int inWidth, bool inAtBottom, float inSpeed, bool inAuto)
	{
		SetGeneralVars(inMain, inX, inY);
		moveVersion = "elevator";
		keepActive = true;
		topY = inY;
		// The shaft ends inRange below, or on the first solid tile under the top.
		bottomY = inY + inRange;
		for (int tRow = Mathf.CeilToInt(inY / (float)game.tileSize); tRow * game.tileSize < bottomY; tRow++)
		{
			if (game.IsLocWall(x, tRow * game.tileSize + 1))
			{
				bottomY = Mathf.Max(tRow * game.tileSize, inY);
			}
		}
		y = inAtBottom ? bottomY : topY;
		toY = y;
		width = inWidth * 32;
		speed = inSpeed;
		auto = inAuto;
		platform = gfx.MakeGameObject("Elevator", null, (int)x - width / 2, (int)y, gfx.levelSprite.transform, "Walls", 5);
		gfx.SetSprite(platform, gfx.GetLevelGfxFrame("LevelObjects/Elevator", 0));
		platform.transform.localScale = new Vector3(width / 64f, 1f, 1f);
		UpdateRect();
	}

	public override void ActivateObject()
	{
		game.AddMoveObject(this);
	}

	public override void DoFrameEvent()
	{
		if (y == toY)
		{
			bool tCalled = !ridden && (Waiting(game.playerOnA, game.player) || Waiting(game.playerOnB, game.playerB));
			wait = (ridden || tCalled || auto) ? wait + 1 : 0;
			if (wait >= WaitFrames)
			{
				toY = (y == topY) ? bottomY : topY;
				wait = 0;
			}
		}
		else
		{
			y = (toY > y) ? Mathf.Min(y + speed, toY) : Mathf.Max(y - speed, toY);
			gfx.SetPosY(platform, y);
			UpdateRect();
		}
		ridden = false;
	}

	// A player on the ground at the other stop, beside the lift shaft.
	private bool Waiting(bool inOn, Player inPlayer)
	{
		float tOther = (y == topY) ? bottomY : topY;
		return inOn && inPlayer.InPlay() && Mathf.Abs(inPlayer.locX - x) < width / 2 + 48 && Mathf.Abs(inPlayer.locY - tOther) < 4f;
	}

	// Players landing on the top are carried (Game.CheckMoveObjects, each step of each player).
	public override void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
	{
		if (Mathf.Abs(inX - x) > width / 2 || inY < inTempY || inY < y - speed - 2f || inTempY > y + speed + 2f)
		{
			return;
		}
		inPlayer.MovePlayer(inX, y, 0f, 0f, moveVersion);
		ridden = true;
	}

	private void UpdateRect()
	{
		hitRect = new Rect(x - width / 2, y, width, Height);
	}

	public override void Kill()
	{
		isOK = false;
		UnityEngine.Object.Destroy(platform);
	}
}
