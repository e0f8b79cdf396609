using UnityEngine;

// The title of a level on a fresh start ("1-1 sweet angel": area, level and its bounty), shown in
// the upper middle for three seconds once play begins. When it ends the level clock starts
// (StartPlayGame holds it on a fresh start).
public class LevelIntro : PlayObject
{
	private const int ShowTime = 180;
	private Game game;
	private Gfx gfx;
	private GameObject title;
	private SpriteRenderer titleR;
	private int time;

	public LevelIntro(Main inMain)
	{
		main = inMain;
		game = main.game;
		gfx = main.gfx;
		GameData tData = main.gameData;
		string tText = (tData.areaNr + 1) + "-" + (tData.levelNr + 1);
		if (tData.areaNr < main.gameText.bountyName.Length)
		{
			tText += " " + main.gameText.bountyName[tData.areaNr][tData.levelNr];
		}
		int[] tSize = gfx.GetTextSize(tText);
		title = new GameObject("LevelIntro");
		titleR = title.AddComponent<SpriteRenderer>();
		titleR.sprite = gfx.GetTextSprite(tText, 0, tSize);
		titleR.sortingLayerName = "GUI";
		titleR.sortingOrder = 30;
		title.transform.localScale = gfx.myResVector;
		gfx.SetPos(title, (gfx.screenWidth - tSize[0] * gfx.myRes) / 2, gfx.screenHeight / 4);
		gfx.SetAlpha(titleR, 0f);
		game.levelIntro = true;
		game.ActivatePlayObject(this);
	}

	public override bool FrameEvent()
	{
		if (!isOK)
		{
			return false;
		}
		// A level that opens with a camera run pauses the game: the title waits for play.
		if (game.gameStatus != "play")
		{
			return true;
		}
		time++;
		// Fades in over the first 20 steps and out over the last 20.
		gfx.SetAlpha(titleR, Mathf.Clamp01(Mathf.Min(time, ShowTime - time) / 20f));
		if (time >= ShowTime)
		{
			game.timerActive = true;
			main.mainMenu.canChangePlayers = true;
			Kill();
			return false;
		}
		return true;
	}

	public override void Kill()
	{
		isOK = false;
		game.levelIntro = false;
		if (title != null)
		{
			UnityEngine.Object.Destroy(title);
			title = null;
		}
	}
}
