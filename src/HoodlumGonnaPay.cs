using UnityEngine;

// A hoodlum standing at inX, inY (1-2): when a player comes near he shouts that they are gonna pay
// ("Audio/Voices/Hoodlum/GonnaPay", a mark over his head), then runs off to the right and is gone.
public class HoodlumGonnaPay : GeneralObject
{
	private const float RunSpeed = 3f;
	private string status = "wait";
	private int time;
	private GameObject body;
	private Emoticon voice;

	public HoodlumGonnaPay(Main inMain, int inX, int inY)
	{
		SetGeneralVars(inMain, inX, inY);
		body = gfx.MakeGameObject("Hoodlum", null, inX, inY, gfx.levelSprite.transform, "Enemies", 0);
		gfx.SetSprite(body, gfx.GetLevelGfxFrame("LevelObjects/Hoodlum", 0));
		gfx.SetDirX(body, -1);
		body.SetActive(false);
		voice = new Emoticon(main, body, 0f, -40f);
		snd.AddLevelClip("HoodlumGonnaPay", "Audio/Voices/Hoodlum/GonnaPay");
	}

	public override void ActivateObject()
	{
		body.SetActive(true);
	}

	public override void InactivateObject()
	{
		body.SetActive(false);
	}

	public override void DoFrameEvent()
	{
		if (status == "wait")
		{
			Player tP = game.GetClosestPlayer(x, y);
			if (tP.InPlay() && Mathf.Abs(tP.locX - x) < 200f)
			{
				status = "shout";
				voice.Start(60);
				snd.PlayLevelGameSound("HoodlumGonnaPay", x - tP.locX);
			}
			return;
		}
		time++;
		if (status == "shout" && time >= 60)
		{
			status = "run";
			gfx.SetDirX(body, 1);
		}
		else if (status == "run")
		{
			x += RunSpeed;
			gfx.SetPosX(body, x);
			if (time >= 180)
			{
				Kill();
			}
		}
	}

	public override void Kill()
	{
		isOK = false;
		voice.Kill();
		UnityEngine.Object.Destroy(body);
	}
}
