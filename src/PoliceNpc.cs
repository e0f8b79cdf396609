using UnityEngine;

// A police officer of the tutorial (1-1), standing at inX, inY facing inDir: the first time a
// player comes near, the officer says the line inLine ("Audio/Voices/Police/" + inLine) with the
// portrait inPortrait (Hud.GetPortrait) and its subtitle; voice is the mark over the head, inHeadY
// above the feet. inAnim "none" leaves the officer unseen (a voice off screen).
public class PoliceNpc : GeneralObject
{
	public Emoticon voice;

	private const int TalkTime = 180;
	private string line;
	private bool said;
	private GameObject body;

	public PoliceNpc(Main inMain, string inPortrait, int inX, int inY, int inDir, string inAnim, string inLine, int inHeadY)
	{
		SetGeneralVars(inMain, inX, inY);
		line = inLine;
		body = gfx.MakeGameObject("PoliceNpc", null, inX, inY, gfx.levelSprite.transform, "Enemies", 0);
		gfx.SetSprite(body, gfx.GetLevelGfxFrame("LevelObjects/PoliceNpc", 0));
		gfx.SetDirX(body, inDir);
		body.SetActive(false);
		voice = new Emoticon(main, body, 0f, -inHeadY);
		voice.SetPortrait(inPortrait, 2);
		if (inAnim == "none")
		{
			body.GetComponent<SpriteRenderer>().enabled = false;
		}
		snd.AddLevelClip("Police_" + line, "Audio/Voices/Police/" + line);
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
		if (!said && (Near(game.playerOnA, game.player) || Near(game.playerOnB, game.playerB)))
		{
			said = true;
			voice.Start(TalkTime, main.gameText.GetSubtitle(line));
			snd.PlayLevelGameSound("Police_" + line, x - game.player.locX);
		}
	}

	private bool Near(bool inOn, Player inPlayer)
	{
		return inOn && inPlayer.InPlay() && Mathf.Abs(inPlayer.locX - x) < 96f && Mathf.Abs(inPlayer.locY - y) < 64f;
	}

	public override void Kill()
	{
		isOK = false;
		voice.Kill();
		UnityEngine.Object.Destroy(body);
	}
}
