using UnityEngine;

// A gas vent at inX, inY blowing a jet inLength long down (inDir 1) or up (-1): while it is near
// the screen it is quiet for inOffTime steps, then blows for inOnTime, over and over (inDelay steps
// ahead). The gas hurts the players inside the jet.
public class GasTrap : GeneralObject
{
	private const int JetWidth = 24;
	private int dir;
	private int delay;
	private int onTime;
	private int offTime;
	private int length;
	private int time;
	private GameObject gas;

	public GasTrap(Main inMain, int inX, int inY, int inDir, int inDelay, int inOnTime, int inOffTime, int inLength)
	{
		SetGeneralVars(inMain, inX, inY);
		dir = inDir < 0 ? -1 : 1;
		delay = inDelay;
		onTime = inOnTime;
		offTime = inOffTime;
		length = inLength;
		SetTrigger(inX, inY + dir * inLength / 2);
		SetMargins(0, inLength / 2);
		gas = gfx.MakeGameObject("GasTrap", null, inX - JetWidth / 2, dir > 0 ? inY : inY - inLength, gfx.levelSprite.transform, "Effects", 2);
		gfx.SetSprite(gas, gfx.GetLevelGfxFrame("LevelObjects/GasTrap", 0));
		gas.transform.localScale = new Vector3(1f, inLength / 32f, 1f);
		gas.SetActive(false);
	}

	private bool IsBlowing()
	{
		return (time + delay) % (onTime + offTime) >= offTime;
	}

	public override void DoFrameEvent()
	{
		time++;
		bool tOn = IsBlowing();
		if (tOn != gas.activeSelf)
		{
			gas.SetActive(tOn);
			if (tOn)
			{
				snd.PlayGameSound("GasTrap", x - game.player.locX);
			}
		}
		if (tOn)
		{
			HurtPlayer(game.playerOnA, game.player);
			HurtPlayer(game.playerOnB, game.playerB);
		}
	}

	private void HurtPlayer(bool inOn, Player inPlayer)
	{
		float tTop = dir > 0 ? y : y - length;
		if (inOn && inPlayer.InPlay() && Mathf.Abs(inPlayer.locX - x) < JetWidth / 2 + 6 && inPlayer.locY > tTop && inPlayer.locY - 36f < tTop + length)
		{
			inPlayer.SetHit(inPlayer.locX < x ? -1 : 1, 2f, -3f, 1, false, 3);
		}
	}

	public override void InactivateObject()
	{
		gas.SetActive(false);
	}

	public override void Kill()
	{
		isOK = false;
		UnityEngine.Object.Destroy(gas);
	}
}
