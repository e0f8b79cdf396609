/*
 * Shows the end-of-level results screen and records the outcome. Init reads the run's kills,
 * stashes taken, deaths and frame count from the game, judges three goals from them, and draws the
 * panel text into one texture shown as a sprite. Update runs a frame-counted state machine through
 * "fadein", "show" and "fadeout". In "show", DoShow reveals each goal in turn, animates a trophy
 * for each one met, stamps the bounty portrait, then saves progress and enables the
 * restart/proceed choice. ClickStart can fast-forward the reveal or act on the choice, and Kill
 * tears down every created object and returns the audio source.
 */
using System;
using UnityEngine;

public class LevelComplete : MenuPage
{
	public override void Init(Main inMain)
	{
		menuId = "LevelComplete";
		// The last level (levelNr 4) of area index 3 finishes the game; level 4 of any other area
		// finishes only that area.
		if (inMain.gameData.GetAreaNr() == 3 && inMain.gameData.levelNr == 4)
		{
			gameComplete = true;
		}
		else if (inMain.gameData.levelNr == 4)
		{
			areaComplete = true;
		}
		if (!areaComplete && !gameComplete)
		{
			headlineString = inMain.gameText.GetString("levelComplete");
		}
		else
		{
			headlineString = inMain.gameText.GetString("areaComplete");
		}
		// A level already marked "killed" is a replay, so a restart option is offered first and
		// the default selection points at proceed (index 1).
		if (inMain.gameData.GetCurrentLevelState() == "killed")
		{
			selectionStrings = new string[]
			{
				inMain.gameText.GetString("restart"),
				inMain.gameText.GetString("proceed")
			};
			defaultSelection = 1;
		}
		else
		{
			selectionStrings = new string[]
			{
				inMain.gameText.GetString("proceed")
			};
		}
		// Everything above reads inMain and only sets menuId, the headline and the selection
		// strings; everything below reads this.main, gfx, snd, headline and selectionObjects.
		base.Init(inMain);
		levelData = this.main.gameData.areaData[this.main.gameData.areaNr].levels[this.main.gameData.levelNr];
		this.pl1Kills = this.main.game.player1Kills;
		this.pl2Kills = this.main.game.player2Kills;
		int killTarget = this.main.gameValues.levelKills[this.main.gameData.areaNr][this.main.gameData.levelNr];
		this.deaths = this.main.game.deaths;
		this.continues = 0;
		// Each true entry of stashTaken counts as one stash; three are needed for the stash goal.
		for (int j = 0; j < this.main.game.stashTaken.Length; j++)
		{
			if (this.main.game.stashTaken[j])
			{
				this.continues++;
			}
		}
		// Example: 12 + 5 kills against a target of 20 gives 17 < 20, so the kill goal fails; any
		// single death fails the survival goal.
		this.killComplete = (this.pl1Kills + this.pl2Kills >= killTarget);
		this.continueComplete = (this.continues >= 3);
		this.surviveComplete = (this.deaths < 1);
		this.timeFrameCount = this.main.game.gameTime;
		// gameTime counts frames, so 5400 frames become 90 seconds; the raw count is kept for the
		// best-stats save.
		this.timeAchieved = this.timeFrameCount / 60f;
		// Entries come in pairs, a headline at even index and a detail at odd index, one pair per
		// goal. Kills are clamped, so 23 of 20 shows "20/20"; survival shows "succeeded" for 0
		// deaths, "1 death" or, for example, "3 deaths".
		this.displayText = new string[]
		{
			this.main.gameText.GetString("killAllEnemies"),
			Mathf.Min(this.pl1Kills + this.pl2Kills, killTarget) + "/" + killTarget + " " + this.main.gameText.GetString("kills"),
			this.main.gameText.GetString("collectStash"),
			this.continues + "/3 " + this.main.gameText.GetString("stashes"),
			this.main.gameText.GetString("survivalBonus"),
			this.surviveComplete ? this.main.gameText.GetString("succeeded") : (this.deaths + " " + this.main.gameText.GetString((this.deaths == 1) ? "death" : "deaths"))
		};
		// Even entries are measured with the large font and odd entries with the small font,
		// matching the AddText/AddSmallText calls in PrintLineText.
		for (int k = 0; k < 3; k++)
		{
			this.displayTextSize[k * 2] = this.gfx.GetTextSize(this.displayText[k * 2], 0, true);
			this.displayTextSize[k * 2 + 1] = this.gfx.GetSmallTextSize(this.displayText[k * 2 + 1], 0, true);
		}
		// The widest entry widens the texture, since every row is drawn starting at x 117.
		int maxTextWidth = 0;
		for (int l = 0; l < this.displayTextSize.Length; l++)
		{
			if (this.displayTextSize[l][0] > maxTextWidth)
			{
				maxTextWidth = this.displayTextSize[l][0];
			}
		}
		this.sprites = Resources.LoadAll<Sprite>("Menu/StageComplete");
		this.screenWidth = this.gfx.screenWidth;
		this.screenHeight = this.gfx.screenHeight;
		this.scoreSource = this.snd.GetMenuAudioSource();
		// With one player the kill row is dropped; this shrinks the texture height by 10 and moves
		// many y offsets below by 10.
		if (this.main.gameData.players == 1)
		{
			this.showKills = false;
		}
		if (this.areaComplete)
		{
			// Background name is built from the 1-based area number and defaults to "bg1";
			// specific area/level pairs pick another, for example areaNr 1 with levelNr 4 gives
			// "area2bg3".
			string font = "area" + (this.main.gameData.areaNr + 1) + "bg1";
			if (this.main.gameData.areaNr == 0 && (this.main.gameData.levelNr == 0 || this.main.gameData.levelNr == 4))
			{
				font = "area1bg2";
			}
			else if (this.main.gameData.areaNr == 1 && (this.main.gameData.levelNr == 2 || this.main.gameData.levelNr == 3))
			{
				font = "area2bg2";
			}
			else if (this.main.gameData.areaNr == 1 && this.main.gameData.levelNr == 4)
			{
				font = "area2bg3";
			}
			else if (this.main.gameData.areaNr == 2 && (this.main.gameData.levelNr == 2 || this.main.gameData.levelNr == 3))
			{
				font = "area3bg2";
			}
			else if (this.main.gameData.areaNr == 2 && this.main.gameData.levelNr == 4)
			{
				font = "area3bg3";
			}
			else if (this.main.gameData.areaNr == 3 && this.main.gameData.levelNr == 2)
			{
				font = "area4bg2";
			}
			else if (this.main.gameData.areaNr == 3 && this.main.gameData.levelNr == 4)
			{
				font = "area4bg3";
			}
			this.background = this.gfx.MakeMenuObject("LevelComplete", "Menu/StageCompleteBG/" + font, this.gfx.screenWidth / 2, this.gfx.screenHeight / 2, this.main.go.transform, "Menu", -2);
		}
		else
		{
			// A plain level completion gets a black backdrop that starts fully transparent;
			// DoFadeIn raises it after frame 90. topY moves the panel down by 24 with the kill row
			// or by 14 without.
			this.background = this.gfx.MakeMenuObject("LevelComplete", "Menu/Black", this.gfx.screenWidth / 2, this.gfx.screenHeight / 2, this.main.go.transform, "Menu", -2);
			this.gfx.SetMenuObjectFade(this.background, 0f);
			this.topY = (this.showKills ? 24 : 14);
		}
		// Kept hidden until DoFadeIn's first frame activates it.
		this.background.SetActive(false);
		Character player1Character = this.main.gameData.player1Character;
		Character player2Character = this.main.gameData.player2Character;
		if (this.areaComplete)
		{
			// Car picture: one player uses sprite 3, 4 or 5 by character; two players use 6 when
			// Mamba and SawJaw are paired, 7 for Mamba with anyone else, and 8 when neither plays
			// Mamba.
			this.cars = new SpriteObject(this.main, "Cars", null, 0, 71, this.background.transform, "Menu", -1, 1f, 1f, true);
			if (this.main.gameData.players == 1)
			{
				if (player1Character == Character.Mamba)
				{
					this.cars.SetSprite(this.sprites[3]);
				}
				else if (player1Character == Character.SawJaw)
				{
					this.cars.SetSprite(this.sprites[4]);
				}
				else if (player1Character == Character.MowMan)
				{
					this.cars.SetSprite(this.sprites[5]);
				}
			}
			else if (player1Character == Character.Mamba || player2Character == Character.Mamba)
			{
				if (player1Character == Character.SawJaw || player2Character == Character.SawJaw)
				{
					this.cars.SetSprite(this.sprites[6]);
				}
				else
				{
					this.cars.SetSprite(this.sprites[7]);
				}
			}
			else
			{
				this.cars.SetSprite(this.sprites[8]);
			}
			// Avatars sit at x -256 and 256; player 2 is mirrored with an x scale of -1 and gets
			// no sprite in single-player games.
			this.player1 = new SpriteObject(this.main, "Player1Avatar", null, -256, 0, this.background.transform, "Menu", 1, 1f, 1f, true);
			if (player1Character == Character.Mamba)
			{
				this.player1.SetSprite(this.sprites[0]);
			}
			else if (player1Character == Character.SawJaw)
			{
				this.player1.SetSprite(this.sprites[1]);
			}
			else if (player1Character == Character.MowMan)
			{
				this.player1.SetSprite(this.sprites[2]);
			}
			this.player2 = new SpriteObject(this.main, "Player2Avatar", null, 256, 0, this.background.transform, "Menu", 1, -1f, 1f, true);
			if (this.main.gameData.players > 1)
			{
				if (player2Character == Character.Mamba)
				{
					this.player2.SetSprite(this.sprites[0]);
				}
				else if (player2Character == Character.SawJaw)
				{
					this.player2.SetSprite(this.sprites[1]);
				}
				else if (player2Character == Character.MowMan)
				{
					this.player2.SetSprite(this.sprites[2]);
				}
			}
			// Dimming overlay is placed at the top-left corner in menu units (screen size divided
			// by myRes) and scaled by those units over 8, drawn at 40% opacity.
			this.fade = new SpriteObject(this.main, "Fade", this.sprites[41], -(this.screenWidth / this.gfx.myRes) / 2, -(this.screenHeight / this.gfx.myRes) / 2, this.background.transform, "Menu", 0, (float)(this.screenWidth / this.gfx.myRes / 8), (float)(this.screenHeight / this.gfx.myRes / 8), false);
			this.fade.SetAlpha(0.4f);
		}
		// Width is at least 199 and height is 110 with the kill row or 100 without; point
		// filtering keeps the pixel font sharp.
		this.tex = new Texture2D(Mathf.Max(199, 117 + maxTextWidth), (!this.showKills) ? 100 : 110, TextureFormat.RGBA32, false, false);
		this.tex.filterMode = FilterMode.Point;
		this.tex.wrapMode = TextureWrapMode.Clamp;
		this.textSprite = new SpriteObject(this.main, "ScoreTexture", null, -99, -78 + this.topY, this.background.transform, "Menu", 2, 1f, 1f, false);
		// The pivot (0,1) anchors the sprite at its top-left corner, so the border and trophy
		// offsets below are measured from there.
		this.textSprite.renderer.sprite = Sprite.Create(this.tex, new Rect(0f, 0f, (float)this.tex.width, (float)this.tex.height), new Vector2(0f, 1f), 1f);
		// Starts from fully transparent pixels so only the drawn text is visible.
		this.tex.SetPixels(this.gfx.GetClearPixels(this.tex.width, this.tex.height, Color.clear));
		// Each level owns five consecutive frames in the area's portrait sheet, for example
		// levelNr 2 uses frames 10 to 14; the last one is the stamped frame set in DoShow.
		int firstAnimSprite = this.main.gameData.levelNr * 5;
		this.bountySprite = this.gfx.GetLevelGfxFrames("Menu/ComputerMap/FacesArea" + (this.main.gameData.areaNr + 1), new int[]
		{
			firstAnimSprite,
			firstAnimSprite + 1,
			firstAnimSprite + 2,
			firstAnimSprite + 3,
			firstAnimSprite + 4
		});
		// Slots: 0 top line, 1 timer, 2 portrait border, 3 bounty portrait, 4 and 5 kill skulls, 6
		// difficulty underlay; DoShow flashes slots 2 and 3.
		this.borders = new SpriteObject[7];
		this.borders[0] = new SpriteObject(this.main, "TopLine", this.sprites[15], 0, -3, this.textSprite.GetTransform(), "Menu", 3, 1f, 1f, false);
		this.borders[1] = new SpriteObject(this.main, "Timer", this.sprites[39], 0, this.showKills ? 68 : 58, this.textSprite.GetTransform(), "Menu", 3, 1f, 1f, false);
		this.borders[2] = new SpriteObject(this.main, "AvaBorder", this.sprites[16], 0, this.showKills ? 16 : 6, this.textSprite.GetTransform(), "Menu", 3, 1f, 1f, false);
		this.borders[3] = new SpriteObject(this.main, "Avatar", null, 25, this.showKills ? 65 : 55, this.textSprite.GetTransform(), "Menu", 2, 1f, 1f, false);
		this.borders[4] = new SpriteObject(this.main, "SkullPl1", this.sprites[40], 0, -1, this.textSprite.GetTransform(), "Menu", 3, 1f, 1f, false);
		this.borders[5] = new SpriteObject(this.main, "SkullPl2", this.sprites[40], 0, -1, this.textSprite.GetTransform(), "Menu", 3, 1f, 1f, false);
		this.borders[6] = new SpriteObject(this.main, "DiffUnderlay", null, 27, 93, this.textSprite.GetTransform(), "Menu", 1, 1f, 1f, false);
		this.bountyAnimator = new BountyPortraitAnimatior(this.borders[3], this.bountySprite, this.main.gameData.areaNr, this.main.gameData.levelNr);
		this.bountyAnimator.SetAnim();
		// Difficulty 2 shows sprite 42; difficulty 0 or 1 leaves the underlay without a sprite.
		if (this.main.gameData.Difficulty > 1)
		{
			this.borders[6].SetSprite(this.sprites[40 + this.main.gameData.Difficulty]);
		}
		// Timer and difficulty texts are drawn once here and never redrawn.
		this.gfx.AddSmallText(this.tex, this.mainMenu.ToTimeString(this.timeAchieved), 11, 32, 0, "left", null, true);
		this.gfx.AddSmallText(this.tex, this.main.gameText.GetString("difficulty" + this.main.gameData.Difficulty), 0, 11, 0, "left", null, true);
		this.gfx.AddSmallText(this.tex, this.main.gameText.GetString("difficulty"), 0, 3, 0, "left", null, true);
		// Player 1's label starts at x 0, the skull sits at label width + 4 and the count at label
		// width + 13. Player 2's count is right-aligned to x 200, its skull 9 further left and its
		// label left of count width + 13.
		if (this.showKills)
		{
			string text;
			if (player1Character == Character.Mamba)
			{
				text = "anna conda:";
			}
			else if (player1Character == Character.SawJaw)
			{
				text = "john sawyer:";
			}
			else if (player1Character == Character.MowMan)
			{
				text = "mow man:";
			}
			else
			{
				text = "no one:";
			}
			int[] smallTextSize = this.gfx.GetSmallTextSize(text, 0, true);
			this.gfx.AddSmallText(this.tex, text, 0, this.tex.height - 6, 0, "left", null, true);
			this.gfx.AddSmallText(this.tex, this.pl1Kills.ToString(), smallTextSize[0] + 13, this.tex.height - 6, 0, "left", null, true);
			this.borders[4].SetPosX((float)(smallTextSize[0] + 4));
			if (this.main.gameData.players > 1)
			{
				string text2 = this.pl2Kills.ToString();
				int[] textSize = this.gfx.GetTextSize(text2, 0, true);
				this.gfx.AddSmallText(this.tex, text2, 200 - textSize[0], this.tex.height - 6, 0, "left", null, true);
				this.borders[5].SetPosX((float)(200 - textSize[0] - 9));
				int pl2KillsWidth = textSize[0] + 13;
				if (player2Character == Character.Mamba)
				{
					text = "anna conda:";
				}
				else if (player2Character == Character.SawJaw)
				{
					text = "john sawyer:";
				}
				else if (player2Character == Character.MowMan)
				{
					text = "mow man:";
				}
				else
				{
					text = "no one:";
				}
				smallTextSize = this.gfx.GetSmallTextSize(text, 0, true);
				this.gfx.AddSmallText(this.tex, text, 200 - (smallTextSize[0] + pl2KillsWidth), this.tex.height - 6, 0, "left", null, true);
			}
			else
			{
				this.borders[5].SetVisible(false);
			}
		}
		else
		{
			this.borders[4].SetVisible(false);
			this.borders[5].SetVisible(false);
		}
		// All three goal rows are drawn first with variant 0; DoShow redraws a row with variants 1
		// and 4 as it is revealed.
		this.PrintLineText(0, 0);
		this.PrintLineText(1, 0);
		this.PrintLineText(2, 0);
		this.tex.Apply();
		this.trophies = new SpriteObject[3];
		// The calls just below reset every trophy to its base frame 17, 33 or 27, so these
		// levelData-based frames are replaced before display. Frame groups: kills 17–26, survival
		// 27–32, stash 33–38.
		this.trophies[0] = new SpriteObject(this.main, "SkullTrophy", this.sprites[levelData.kills ? 19 : 17], 95, this.showKills ? 15 : 5, this.textSprite.GetTransform(), "Menu", 2, 1f, 1f, false);
		this.trophies[1] = new SpriteObject(this.main, "StashTrophy", this.sprites[levelData.stash ? 35 : 33], 95, this.showKills ? 51 : 41, this.textSprite.GetTransform(), "Menu", 2, 1f, 1f, false);
		this.trophies[2] = new SpriteObject(this.main, "SurviveTrophy", this.sprites[levelData.survive ? 29 : 27], 96, this.showKills ? 86 : 76, this.textSprite.GetTransform(), "Menu", 2, 1f, 1f, false);
		this.trophies[0].SetSprite(this.sprites[17]);
		this.trophies[1].SetSprite(this.sprites[33]);
		this.trophies[2].SetSprite(this.sprites[27]);
		// Option y is the larger of a fraction of half the screen height minus 10 and the panel y
		// plus an offset. Example: half height 180 menu units and area completion give 0.8 × 180 −
		// 10 = 134 against −78 + 163 = 85, so 134.
		float screenFraction = 0.8f;
		float panelOffset = 163f;
		if (!this.areaComplete)
		{
			screenFraction = 0.7f;
			panelOffset = (float)(this.showKills ? 156 : 148);
		}
		for (int m = 0; m < this.selectionObjects.Length; m++)
		{
			this.selectionObjects[m].SetPosY((float)((int)Mathf.Max((this.gfx.screenHeight / (this.gfx.myRes * 2)) * screenFraction - 10f, this.textSprite.y + panelOffset)));
			this.selectionObjects[m].SetActive(false);
		}
		// Two options sit side by side at x -114 and 59; a lone option keeps its default x.
		if (this.selectionStrings.Length != 1)
		{
			this.selectionObjects[0].SetPosX(-114f);
			this.selectionObjects[1].SetPosX(59f);
		}
		// Reparented to the background so it shows and hides with it.
		this.headline.SetParent(this.background.transform, false);
		this.headline.SetPosY(-108 + this.topY - this.headlineSize[3]);
		this.UpdateList();
		// Hidden until results finish; the Click handlers below test it to block navigation.
		this.mainMenu.selectorSkull.SetActive(false);
		// Three sparkles start at random points inside the headline on frames 9, 11 and 13, two
		// frames apart, so they run out of step.
		this.glimmer = new SpriteObject[3];
		for (int n = 0; n < this.glimmer.Length; n++)
		{
			this.glimmer[n] = new SpriteObject(this.main, "TextGlimmer", this.sprites[9 + n * 2], (int)(this.headline.x + UnityEngine.Random.value * this.headlineSize[0]), (int)(this.headline.y + UnityEngine.Random.value * this.headlineSize[1]), this.background.transform, "Menu", 51, 1f, 1f, true);
		}
		this.status = "fadein";
		this.time = 0;
	}

	public override void Kill()
	{
		// On a plain level completion the game is continued here with false; area completion
		// already did this with true on DoFadeIn's first frame.
		if (!this.areaComplete)
		{
			this.main.game.ContinueLevelComplete(false);
			this.main.game.gameStatus = "gameMenu";
		}
		UnityEngine.Object.Destroy(this.background);
		if (this.cars != null)
		{
			this.cars.Kill();
			this.cars = null;
		}
		if (this.player1 != null)
		{
			this.player1.Kill();
			this.player1 = null;
		}
		if (this.player2 != null)
		{
			this.player2.Kill();
			this.player2 = null;
		}
		this.textSprite.Kill();
		this.textSprite = null;
		this.tex = null;
		this.sprites = null;
		this.bountySprite = null;
		for (int i = 0; i < this.borders.Length; i++)
		{
			this.borders[i].Kill();
		}
		this.borders = null;
		for (int j = 0; j < 3; j++)
		{
			this.trophies[j].Kill();
		}
		this.trophies = null;
		for (int k = 0; k < 3; k++)
		{
			this.glimmer[k].Kill();
		}
		this.glimmer = null;
		// Hands the borrowed menu audio source back to the sound system.
		this.snd.ReturnMenuLoop(this.scoreSource);
		this.scoreSource = null;
		this.displayText = null;
		base.Kill();
	}

	public override void Update(bool inUpdateControls)
	{
		// Every 5 ticks each sparkle steps through sprites 9–14 as (glimmerTime/5 + 2i) % 6.
		// Example: glimmerTime 20, i = 1 gives 6 % 6 = 0, which also moves it to a new random
		// headline point.
		this.glimmerTime++;
		for (int i = 0; i < this.glimmer.Length; i++)
		{
			if (this.glimmerTime % 5 == 0)
			{
				int glimmerFrame = this.glimmerTime / 5 + i * 2;
				glimmerFrame %= 6;
				this.glimmer[i].SetSprite(this.sprites[9 + glimmerFrame]);
				if (glimmerFrame == 0)
				{
					this.glimmer[i].SetPos((int)(this.headline.x + UnityEngine.Random.value * this.headlineSize[0]), (int)(this.headline.y + UnityEngine.Random.value * this.headlineSize[1]));
				}
			}
		}
		// Incremented before the phase handler, so each phase first sees time 1.
		this.time++;
		if (this.status == "fadein")
		{
			this.DoFadeIn();
			return;
		}
		if (this.status == "show")
		{
			this.DoShow();
			return;
		}
		if (this.status == "fadeout")
		{
			this.DoFadeOut();
		}
	}

	private void DoFadeIn()
	{
		// Area completion starts a 40-frame screen fade and continues the game at once; the
		// victory animation is tried on frames 1, 30 and 120 unless the game is complete.
		if (this.time == 1)
		{
			if (this.areaComplete)
			{
				this.main.GetFade().FadeOut(null, 40);
				this.main.game.ContinueLevelComplete(true);
				this.main.game.gameStatus = "gameMenu";
			}
			if (!this.gameComplete)
			{
				this.main.game.TryStartVictoryAnim();
			}
		}
		// Game music drops linearly over frames 1 to 19, for example to 1 − 19/20 = 0.05.
		if (this.time < 20)
		{
			this.snd.SetGameMusicVolume(1f - this.time / 20f);
		}
		if (this.time == 1)
		{
			this.background.SetActive(true);
			if (this.areaComplete || this.gameComplete)
			{
				this.snd.PlayMenuSound(this.snd.audioClips["AreaComplete"], 1f);
			}
			else
			{
				this.snd.PlayMenuSound(this.snd.audioClips["StageComplete"], 1f);
			}
			this.snd.StopMusic();
		}
		if (this.time == 30 && !this.gameComplete)
		{
			this.main.game.TryStartVictoryAnim();
		}
		// The black backdrop fades in from frame 91 at (time − 90)/50, reaching 0.6 opacity at
		// frame 120.
		if (this.time > 90 && !this.areaComplete)
		{
			this.gfx.SetMenuObjectFade(this.background, (this.time - 90) / 50f);
		}
		// At frame 120 the panel appears and time restarts at 0 for the "show" phase.
		if (this.time == 120)
		{
			if (!this.gameComplete)
			{
				this.main.game.TryStartVictoryAnim();
			}
			this.textSprite.SetActive(true);
			for (int i = 0; i < this.borders.Length; i++)
			{
				this.borders[i].SetActive(true);
			}
			for (int j = 0; j < this.trophies.Length; j++)
			{
				this.trophies[j].SetActive(true);
			}
			this.snd.StartMusic("Audio/Music/StageComplete", 1f, true);
			this.time = 0;
			this.status = "show";
		}
	}

	private void DoShow()
	{
		if (this.time % 40 == 0 && this.animateState == 0)
		{
			if (this.displayLine == 0)
			{
				if (!this.killComplete)
				{
					this.displayLine++;
				}
				else
				{
					this.animateState = 1;
					this.displayTime = 0;
				}
			}
			if (this.displayLine == 1)
			{
				if (!this.continueComplete)
				{
					this.displayLine++;
				}
				else
				{
					this.animateState = 1;
					this.displayTime = 0;
				}
			}
			if (this.displayLine == 2)
			{
				if (!this.surviveComplete)
				{
					this.displayLine++;
				}
				else
				{
					this.animateState = 1;
					this.displayTime = 0;
				}
			}
			if (this.displayLine == 3)
			{
				this.animateState = 2;
				this.displayTime = 0;
			}
			if (this.displayLine == 4)
			{
				// Grants the no-weapons achievement when the level never set the "WeaponGrabbed"
				// flag.
				if (!this.main.game.levelPersistentFlags.Contains("WeaponGrabbed"))
				{
					this.main.gameData.UnlockAchievement(Achievement.NoWeapons, 100U);
				}
				this.snd.PlayMenuSound(this.snd.audioClips["ScoreResult"], 1f);
				for (int i = 0; i < this.selectionObjects.Length; i++)
				{
					this.selectionObjects[i].SetActive(true);
				}
				this.mainMenu.selectorSkull.SetActive(true);
				// The game's continue count is copied back clamped to 0–99.
				this.main.gameData.continues = Mathf.Clamp(this.main.game.continues, 0, 99);
				// gameCompletion is raised to Difficulty + 1 and never lowered: with 2 stored and
				// Difficulty 0 it stays 2. A stored 0 also flags the difficulty-unlocked prompt
				// used by DoFadeOut.
				if (this.gameComplete)
				{
					this.main.gameData.SetCurrentLevelState("killed");
					this.main.gameData.UnlockAchievement(Achievement.GameComplete, 100U);
					this.main.gameData.SetMapStatus("gamecomplete");
					if (this.main.gameData.gameCompletion == 0)
					{
						this.main.gameData.promptUnlockedDifficulty = true;
					}
					this.main.gameData.gameCompletion = Mathf.Max(this.main.gameData.gameCompletion, this.main.gameData.Difficulty + 1);
				}
				else if (this.main.gameData.GetCurrentLevelState() == "open")
				{
					this.main.gameData.SetCurrentLevelState("killed");
					if (this.main.gameData.levelNr != 4)
					{
						this.main.gameData.SetLevelState(this.main.gameData.areaNr, this.main.gameData.levelNr + 1, "open", -1, false, false, false);
						this.main.gameData.SetMapStatus("stagecomplete");
					}
					if (this.areaComplete)
					{
						this.main.gameData.SetAreaState(this.main.gameData.areaNr + 1, "open");
						this.main.gameData.SetMapStatus("areacomplete");
					}
				}
				else
				{
					this.main.gameData.SetMapStatus("stagealreadycomplete");
				}
				this.main.gameData.SetBestCurrentLevelStats(this.timeFrameCount, this.killComplete, this.surviveComplete, this.continueComplete);
				this.main.gameData.StartSaveSlot();
				// State 3 matches no branch, so stepping stops; displayLine becomes 5, which
				// ClickStart needs before it accepts a choice.
				this.animateState = 3;
				this.displayLine++;
			}
		}
		// Trophy timeline: tick 1 plays the counter and redraws; 1–34 flicker the frame; 35 stops
		// the counter; 39 plays the reward; 40 swaps the frame; 41–69 flash; 70 settles and
		// advances to the next row.
		if (this.animateState == 1)
		{
			this.displayTime++;
			if (this.displayTime == 1)
			{
				if (!this.muteAudio)
				{
					this.scoreSource.clip = this.snd.audioClips["ScoreCounter"];
					this.scoreSource.Play();
				}
				this.PrintLineText(this.displayLine, 1);
			}
			// Scale runs from 40 − 19 = 21 down to 1 at tick 39, so the trophy shrinks into place.
			if (this.displayTime >= 19 && this.displayTime <= 39)
			{
				this.SetTrophyScale(this.displayLine, 40 - this.displayTime);
			}
			if (this.displayTime < 35)
			{
				if (this.displayLine == 0)
				{
					// displayTime / 2 % 2 alternates between two frames every two ticks.
					this.trophies[0].SetSprite(this.sprites[17 + this.displayTime / 2 % 2]);
				}
				else if (this.displayLine == 1)
				{
					this.trophies[1].SetSprite(this.sprites[33 + this.displayTime / 2 % 2]);
				}
				else if (this.displayLine == 2)
				{
					this.trophies[2].SetSprite(this.sprites[27 + this.displayTime / 2 % 2]);
				}
			}
			else if (this.displayTime == 35)
			{
				this.PrintLineText(this.displayLine, 4);
				this.scoreSource.Stop();
				if (this.displayLine == 0)
				{
					this.trophies[0].SetSprite(this.sprites[19]);
				}
				else if (this.displayLine == 1)
				{
					this.trophies[1].SetSprite(this.sprites[35]);
				}
				else if (this.displayLine == 2)
				{
					this.trophies[2].SetSprite(this.sprites[29]);
				}
			}
			else if (this.displayTime >= 39)
			{
				if (this.displayTime == 39)
				{
					this.snd.PlayMenuSound(this.snd.audioClips["ScoreReward"], 1f);
				}
				else if (this.displayTime == 40)
				{
					this.PrintLineText(this.displayLine, 1);
					this.gfx.SetNormalColor(this.trophies[this.displayLine].renderer);
					if (this.displayLine == 0)
					{
						this.trophies[0].SetSprite(this.sprites[18]);
					}
					else if (this.displayLine == 1)
					{
						this.trophies[1].SetSprite(this.sprites[34]);
					}
					else if (this.displayLine == 2)
					{
						this.trophies[2].SetSprite(this.sprites[28]);
					}
				}
				else if (this.displayTime < 70)
				{
					// Alternates white and normal each tick: displayTime 41 gives 21 % 2 = 1, so
					// white.
					if ((this.displayTime - 20) % 2 == 1)
					{
						this.gfx.SetWhiteColor(this.trophies[this.displayLine].renderer);
					}
					else
					{
						this.gfx.SetNormalColor(this.trophies[this.displayLine].renderer);
					}
				}
				else if (this.displayTime == 70)
				{
					if (this.displayLine == 0)
					{
						this.trophies[0].SetSprite(this.sprites[19]);
					}
					else if (this.displayLine == 1)
					{
						this.trophies[1].SetSprite(this.sprites[35]);
					}
					else if (this.displayLine == 2)
					{
						this.trophies[2].SetSprite(this.sprites[29]);
					}
					// From here the trophy loops its idle animation below.
					this.animateTrophy[this.displayLine] = true;
					this.gfx.SetNormalColor(this.trophies[this.displayLine].renderer);
					this.animateState = 0;
					this.displayLine++;
				}
			}
		}
		else if (this.animateState == 2)
		{
			// Bounty stamp: at tick 40 a sound, a white flash and the final portrait frame, with
			// the portrait animation stopped; at tick 48 colours return and displayLine moves to
			// 4.
			this.displayTime++;
			if (this.displayTime == 40)
			{
				this.snd.PlayMenuSound("IconSkull", 1f);
				this.gfx.SetWhiteColor(this.borders[2].renderer);
				this.gfx.SetWhiteColor(this.borders[3].renderer);
				this.borders[3].SetSprite(this.bountySprite[4]);
				this.animateBounty = false;
			}
			else if (this.displayTime == 48)
			{
				this.gfx.SetNormalColor(this.borders[2].renderer);
				this.gfx.SetNormalColor(this.borders[3].renderer);
				this.animateState = 0;
				this.displayLine++;
			}
		}
		// Idle loops follow the shared time counter, one frame per 9 ticks: 8 frames from 19 for
		// kills, 4 frames from 35 and 29 for the others.
		if (this.animateTrophy[0])
		{
			this.trophies[0].SetSprite(this.sprites[19 + this.time / 9 % 8]);
		}
		if (this.animateTrophy[1])
		{
			this.trophies[1].SetSprite(this.sprites[35 + this.time / 9 % 4]);
		}
		if (this.animateTrophy[2])
		{
			this.trophies[2].SetSprite(this.sprites[29 + this.time / 9 % 4]);
		}
		if (this.animateBounty)
		{
			this.bountyAnimator.Animate();
		}
	}

	public override bool ClickStart(int player, int button)
	{
		// Only button 0 is handled; other buttons and denied players are not consumed.
		if (this.InputDenied(player) || button != 0)
		{
			return false;
		}
		if (this.displayLine <= 3)
		{
			this.muteAudio = true;
			while (this.displayLine <= 3)
			{
				this.time++;
				this.DoShow();
			}
			this.muteAudio = false;
		}
		else if (this.displayLine > 4)
		{
			// Selection 0 is "restart" only when two options exist; it reloads the level, and
			// anything else fades out.
			if (this.defaultSelection == 0 && this.selectionStrings.Length > 1)
			{
				this.main.gameData.UnlockAchievement(Achievement.RetryLevel, 100U);
				this.mainMenu.StartLoadLevel(-1, -1);
			}
			else
			{
				this.time = 0;
				this.status = "fadeout";
			}
		}
		return true;
	}

	/// <summary>
	/// Options lie side by side, so left/right reuse the base up/down handling; all four directions
	/// wait for the selector skull.
	/// </summary>
	public override bool ClickLeft(int player)
	{
		return this.mainMenu.selectorSkull.isActive && base.ClickUp(player);
	}

	public override bool ClickRight(int player)
	{
		return this.mainMenu.selectorSkull.isActive && base.ClickDown(player);
	}

	public override bool ClickUp(int player)
	{
		return this.mainMenu.selectorSkull.isActive && base.ClickUp(player);
	}

	public override bool ClickDown(int player)
	{
		return this.mainMenu.selectorSkull.isActive && base.ClickDown(player);
	}

	private void DoFadeOut()
	{
		// For 30 frames the chosen option blinks, hidden when time % 4 is 2 and shown when it is
		// 0.
		if (this.time <= 30)
		{
			if (this.time % 4 == 2)
			{
				this.selectionObjects[this.defaultSelection].SetActive(false);
			}
			if (this.time % 4 == 0)
			{
				this.selectionObjects[this.defaultSelection].SetActive(true);
			}
		}
		if (this.gameComplete)
		{
			// The backdrop fades out over 30 frames; at frame 30 everything is hidden and a
			// 40-frame screen fade begins.
			if (this.time <= 30)
			{
				this.gfx.SetMenuObjectFade(this.background, 1f - this.time / 30f);
			}
			if (this.time == 30)
			{
				this.mainMenu.selectorSkull.SetActive(false);
				this.background.SetActive(false);
				this.textSprite.SetActive(false);
				this.headline.SetActive(false);
				for (int i = 0; i < this.selectionObjects.Length; i++)
				{
					this.selectionObjects[i].SetActive(false);
				}
				for (int j = 0; j < this.borders.Length; j++)
				{
					this.borders[j].SetActive(false);
				}
				for (int k = 0; k < this.trophies.Length; k++)
				{
					this.trophies[k].SetActive(false);
				}
				for (int l = 0; l < this.glimmer.Length; l++)
				{
					this.glimmer[l].SetActive(false);
				}
				this.main.GetFade().FadeIn(null, 40);
			}
			// The first completion announces the new difficulty; later ones go to the map, which
			// plays the game-complete brief and the credits.
			if (this.time == 71)
			{
				if (this.main.gameData.promptUnlockedDifficulty)
				{
					this.main.gameData.promptUnlockedDifficulty = false;
					this.mainMenu.StartDifficultyUnlocked();
				}
				else
				{
					this.mainMenu.StartComputerMap(true);
				}
			}
		}
		else
		{
			// Otherwise the screen fade starts at frame 13 and the map opens 41 frames later.
			if (this.time == 13)
			{
				this.main.GetFade().FadeIn(null, 40);
			}
			if (this.time == 54)
			{
				this.mainMenu.StartComputerMap(true);
			}
		}
	}

	/// <summary>
	/// Each goal row is a headline at x 117 with its detail 9 pixels below it in texture
	/// coordinates; a failed survival detail is always drawn with variant 7.
	/// </summary>
	private void PrintLineText(int inRow, int inVer)
	{
		switch (inRow)
		{
		case 0:
			this.gfx.AddText(this.tex, this.displayText[0], 117, 79, inVer, "left", null, true);
			this.gfx.AddSmallText(this.tex, this.displayText[1], 117, 70, inVer, "left", null, true);
			break;
		case 1:
			this.gfx.AddText(this.tex, this.displayText[2], 117, 44, inVer, "left", null, true);
			this.gfx.AddSmallText(this.tex, this.displayText[3], 117, 35, inVer, "left", null, true);
			break;
		case 2:
			this.gfx.AddText(this.tex, this.displayText[4], 117, 9, inVer, "left", null, true);
			this.gfx.AddSmallText(this.tex, this.displayText[5], 117, 0, (!this.surviveComplete) ? 7 : inVer, "left", null, true);
			break;
		}
	}

	private void SetTrophyScale(int inIndex, int inScale)
	{
		if (inIndex == 0)
		{
			// Each step of scale moves the trophy 16 up from its rest y; example: scale 21 on the
			// kill row with kills shown gives 15 − 320 = −305.
			this.trophies[0].SetPosY((float)((!this.showKills ? 5 : 15) - (inScale - 1) * 16));
		}
		else if (inIndex == 1)
		{
			this.trophies[1].SetPosY((float)((!this.showKills ? 41 : 51) - (inScale - 1) * 16));
		}
		else if (inIndex == 2)
		{
			this.trophies[2].SetPosY((float)((!this.showKills ? 76 : 86) - (inScale - 1) * 16));
		}
		this.trophies[inIndex].SetScale(inScale);
		// Sorting order 70 draws the enlarged trophy above the other panel parts; at rest it
		// returns to 2.
		this.trophies[inIndex].SetSortingOrder((inScale != 1) ? 70 : 2);
	}

	/// <summary>
	/// Tick counter inside the current reveal sequence; reset to 0 at each start.
	/// </summary>
	private int displayTime = -1;

	/// <summary>
	/// Cleared at the bounty stamp so the portrait stays on its final frame.
	/// </summary>
	private bool animateBounty = true;

	private bool showKills = true;

	/// <summary>
	/// Raw frame count of the run, saved as the level time.
	/// </summary>
	private int timeFrameCount = -1;

	/// <summary>
	/// Per goal, set once its trophy has finished revealing and should loop.
	/// </summary>
	private bool[] animateTrophy = new bool[3];

	/// <summary>
	/// One entry per displayText string; index 0 of each holds the width used to size the texture.
	/// </summary>
	private int[][] displayTextSize = new int[6][];

	private GameObject background;

	private GameObject continueObject;

	private int screenWidth;

	private int screenHeight;

	private bool muteAudio;

	/// <summary>
	/// 0–2 are goal rows, 3 is the bounty stamp, 4 the final step, and 5 means results are done.
	/// </summary>
	private int displayLine;

	/// <summary>
	/// 0 idle, 1 trophy reveal, 2 bounty stamp, 3 finished.
	/// </summary>
	private int animateState;

	/// <summary>
	/// Vertical shift of the panel and headline for plain level completions.
	/// </summary>
	private int topY;

	private AudioSource scoreSource;

	/// <summary>
	/// Sheet loaded from Menu/StageComplete; indices are fixed per part (avatars 0–2, cars 3–8,
	/// sparkles 9–14, trophies 17–38, skull 40, fade 41).
	/// </summary>
	private Sprite[] sprites;

	private Sprite[] bountySprite;

	private BountyPortraitAnimatior bountyAnimator;

	private SpriteObject cars;

	private SpriteObject player1;

	private SpriteObject player2;

	private SpriteObject fade;

	private SpriteObject[] borders;

	private SpriteObject[] trophies;

	private Texture2D tex;

	private SpriteObject textSprite;

	private int glimmerTime;

	private SpriteObject[] glimmer;

	private LevelData levelData;

	private int pl1Kills;

	private int pl2Kills;

	private int continues;

	private int deaths;

	private float timeAchieved;

	private bool killComplete;

	private bool continueComplete;

	private bool surviveComplete;

	private bool gameComplete;

	private bool areaComplete;

	private string[] displayText;

	private class Stat
	{
		public const int hunter = 0;

		public const int collector = 1;

		public const int survivor = 2;

		public const int bounty = 3;
	}
}
