using UnityEngine;

// 4-1: the first drone. When a player gets to x 1766, a drone sweeps in from the right edge of the
// screen over the player's head, buzzing, and is gone past the left edge; then it ends.
public class DroneIntro : GeneralObject
{
	private const float Speed = 4f;
	private SpriteObject drone;

	public DroneIntro(Main inMain)
	{
		SetGeneralVars(inMain, 1766, (int)inMain.game.level.startY);
	}

	public override void DoFrameEvent()
	{
		if (drone == null)
		{
			Player tPlayer = game.GetClosestPlayer(x, y);
			if (!tPlayer.InPlay() || tPlayer.locX < x)
			{
				return;
			}
			keepActive = true;
			x = game.camX / myRes + game.camWidth;
			y = tPlayer.locY - 100;
			drone = new SpriteObject(main, "DroneIntro", gfx.GetLevelGfxFrame("LevelObjects/Anims/Drone", 0), (int)x, (int)y, null, "Enemies3", 0);
			snd.PlayGameSound("Drone");
		}
		x -= Speed;
		drone.SetPos(x, y);
		if (x < game.camX / myRes - drone.GetSprite().rect.width)
		{
			Kill();
		}
	}

	public override void Kill()
	{
		isOK = false;
		if (drone != null)
		{
			drone.Kill();
			drone = null;
		}
	}
}
