using UnityEngine;

/// <summary>
/// The intel dossier of the selected bounty, drawn over the area map: the bounty's photo, then two
/// pages of text, name, location and crimes on the first and remarks on the second (rows split by
/// GameText). Left/right (or up/down, or engage) turn the page; engage on the last page and back
/// close it.
/// </summary>
public class ComputerLevelInfo
{
	private Main main;
	private Gfx gfx;
	private Snd snd;
	private ComputerMap computerMap;
	private ComputerLevel computerLevel;

	// Text rows start 59 pixels in, past the photo; GameText splits them to end before 285.
	private const int textX = 59;
	private const int pageCount = 2;

	private SpriteObject panel;
	private SpriteObject photo;
	private SpriteObject pageSign;
	private SpriteObject[] rows;
	private BountyPortraitAnimatior animator;

	private int areaNr;
	private int bountyNr;
	private int page;
	private int turnTime;

	public ComputerLevelInfo(Main inMain, ComputerMap inComputerMap, ComputerLevel inComputerLevel)
	{
		main = inMain;
		gfx = main.gfx;
		snd = main.snd;
		computerMap = inComputerMap;
		computerLevel = inComputerLevel;
	}

	public void Start()
	{
		areaNr = computerLevel.GetAreaNumber();
		bountyNr = computerLevel.GetBountyNumber();

		Transform tParent = computerMap.screen.transform;
		Texture2D tTex = new Texture2D(320, 169, TextureFormat.RGBA32, false);
		tTex.SetPixels(gfx.GetClearPixels(tTex.width, tTex.height, new Color(0, 0, 0, 0.85f)));
		tTex.Apply();
		panel = new SpriteObject(main, "IntelPanel", null, 0, 0, tParent, "Menu", 70);
		panel.renderer.sprite = Sprite.Create(tTex, new Rect(0, 0, tTex.width, tTex.height), new Vector2(0, 1), 1f);

		Sprite[] tPhotos = computerLevel.GetBountyPhotos();
		photo = new SpriteObject(main, "IntelPhoto", tPhotos[0], 6, 24, panel.GetTransform(), "Menu", 71);
		animator = new BountyPortraitAnimatior(photo, tPhotos, areaNr, bountyNr);
		animator.SetAnim();
		pageSign = new SpriteObject(main, "IntelPage", null, 290, 150, panel.GetTransform(), "Menu", 71);

		turnTime = 0;
		ShowPage(0);
	}

	private void ShowPage(int inPage)
	{
		page = inPage;
		KillRows();
		computerMap.StopPrint();

		string[] tLines;
		if (page == 0) {
			string[] tCrimes = main.gameText.bountyCrimesSplit[areaNr][bountyNr];
			tLines = new string[2 + tCrimes.Length];
			tLines[0] = main.gameText.bountyName[areaNr][bountyNr];
			tLines[1] = main.gameText.bountyLocation[areaNr][bountyNr];
			for (int i = 0; i < tCrimes.Length; i++) {
				tLines[2 + i] = (i == 0 ? main.gameText.GetString("crimes") + ": " : "") + tCrimes[i];
			}
		} else {
			tLines = main.gameText.bountyRemarksSplit[areaNr][bountyNr];
		}

		rows = new SpriteObject[tLines.Length];
		for (int i = 0; i < tLines.Length; i++) {
			rows[i] = new SpriteObject(main, "IntelRow", null, textX, 24 + i * 10, panel.GetTransform(), "Menu", 71);
			// The first row of each page is typed, the rest shown at once.
			if (i > 0) {
				rows[i].SetSprite(gfx.GetSmallTextSprite(tLines[i], 3));
			}
		}
		computerMap.StartPrint(rows[0], tLines[0], false);
		pageSign.SetSprite(gfx.GetSmallTextSprite((page + 1) + "/" + pageCount, 3));

		computerMap.computerKeys.SetActiveKeys(page > 0, page < pageCount - 1, true, true, false, false);
	}

	private void KillRows()
	{
		if (rows != null) {
			for (int i = 0; i < rows.Length; i++) {
				rows[i].Kill();
			}
			rows = null;
		}
	}

	// ComputerLevel turns the page every frame the key is held, so a turn waits 12 frames for the next.
	private void TurnPage(int inPage)
	{
		if (turnTime > 0 || inPage < 0 || inPage >= pageCount) {
			return;
		}
		turnTime = 12;
		snd.PlayMenuSound("MapSelectionBeep");
		ShowPage(inPage);
	}

	public void ClickRight()
	{
		TurnPage(page + 1);
	}

	public void ClickLeft()
	{
		TurnPage(page - 1);
	}

	public void ClickStart()
	{
		if (page < pageCount - 1) {
			TurnPage(page + 1);
		} else {
			ClickBack();
		}
	}

	public void ClickBack()
	{
		snd.PlayMenuSound("MapSelectionBeep");
		Stop();
		computerLevel.StartShow();
	}

	public void FrameEvent()
	{
		if (panel == null) {
			return;
		}
		if (turnTime > 0) {
			turnTime--;
		}
		animator.Animate();
	}

	public void Stop()
	{
		if (panel == null) {
			return;
		}
		computerMap.StopPrint();
		KillRows();
		// The photo and page sign hang under the panel and go with it.
		panel.Kill();
		panel = null;
		photo = null;
		pageSign = null;
		animator = null;
	}

	public void Kill()
	{
		Stop();
		main = null;
		gfx = null;
		snd = null;
		computerMap = null;
		computerLevel = null;
	}
}
