/*
 * Plays a two-phase intro. First the selected characters' portraits shrink into place while the
 * music fades and a voice line plays. After a fade, a car scene scrolls its layers before handing
 * off to the computer map. Init builds every sprite and starts the easing, and Update drives both
 * phases from the shared frame counter `time`, which is reset when the phase changes. ClickStart
 * lets player 1 skip straight to the map.
 */
using UnityEngine;

public class CarIntro : MenuPage
{
	/// <summary>
	/// Name used to build the asset path for the character comment at frame 30; when null, no
	/// comment plays.
	/// </summary>
	string lastSelected;
	
	SpriteObject car;
	SpriteObject lights;
	SpriteObject face;

	SpriteObject[] portrait;
	SpriteObject[] background;

    Sprite[] sprites;
    Sprite[] portraitSprites;

    bool portraitState = true;
    Easing easeX;

	public CarIntro (string voicePrompt)
	{
		lastSelected = voicePrompt;
	}

	public override void Init (Main inMain)
	{
		menuId = "CarIntro";

		base.Init (inMain);
        
        sprites = Resources.LoadAll<Sprite>("Menu/Cars");
        portraitSprites = Resources.LoadAll<Sprite>("Menu/FacesBig");
		
		background = new SpriteObject[6];
		// Layers form a tree: [1], [3] and [5] hang off [0], [2] off [1] and [4] off [3]. Moving
		// [1], [3] and [5] in Update carries their children along.
		background[0] = new SpriteObject(main, "Background0", sprites[1], -240, -135, content.transform, "Menu", 0, 1, 1, false);
		background[1] = new SpriteObject(main, "Background1", sprites[2], 0, 0, background[0].GetTransform(), "Menu", 1, 1, 1, false);
		background[2] = new SpriteObject(main, "Background2", sprites[2], 512, 0, background[1].GetTransform(), "Menu", 1, 1, 1, false);
		background[3] = new SpriteObject(main, "Background3", sprites[3], 255, 0, background[0].GetTransform(), "Menu", 2, 1, 1, false);
		background[4] = new SpriteObject(main, "Background4", sprites[4], 433, 0, background[3].GetTransform(), "Menu", 2, 1, 1, false);
		background[5] = new SpriteObject(main, "Background5", sprites[0], 512, 0, background[0].GetTransform(), "Menu", 3, 1, 1, false);
		
		// Slot 2 is filled only when there are exactly two players.
		portrait = new SpriteObject[(main.gameData.players == 1) ? 2 : 3];
		portrait[0] = new SpriteObject(main, "PortraitBc", portraitSprites[0], 0, 0, content.transform, "Menu", 0, 1, 1, true);
		portrait[1] = new SpriteObject(main, "PortraitP1", null, 0, 0, content.transform, "Menu", 2, -1, 1, true);
		
		if(main.gameData.player1Character == Character.SawJaw)
		{
			car = new SpriteObject(main, "Car", sprites[7], 654, 45, background[5].GetTransform(), "Menu", 4, 1, 1, false);
			lights = new SpriteObject(main, "CarLight", sprites[10], 642, 252, background[5].GetTransform(), "Menu", 4, 1, 1, false);
			face = new SpriteObject(main, "Face", sprites[13], 107, 25, car.GetTransform(), "Menu", 5, 1, 1, false);
			portrait[1].SetSprite(portraitSprites[2]);
		}
		else if(main.gameData.player1Character == Character.MowMan)
		{
			car = new SpriteObject(main, "Car", sprites[6], 594, 59, background[5].GetTransform(), "Menu", 4, 1, 1, false);
			lights = new SpriteObject(main, "CarLight", sprites[9], 713, 238, background[5].GetTransform(), "Menu", 0, 1, 1, false);
			face = new SpriteObject(main, "Face", sprites[12], 139, 18, car.GetTransform(), "Menu", 5, 1, 1, false);
			portrait[1].SetSprite(portraitSprites[3]);
		}
		else
		{
			car = new SpriteObject(main, "Car", sprites[5], 581, 48, background[5].GetTransform(), "Menu", 4, 1, 1, false);
			lights = new SpriteObject(main, "CarLight", sprites[8], 730, 245, background[5].GetTransform(), "Menu", 4, 1, 1, false);
			face = new SpriteObject(main, "Face", sprites[11], 127, 17, car.GetTransform(), "Menu", 5, 1, 1, false);
			portrait[1].SetSprite(portraitSprites[1]);
		}
		
		if(main.gameData.players == 2)
		{
            // With two players the screen is split: P1 moves half a view width left and P2 sits
            // half a view width right.
            portrait[1].SetPosX(-gfx.viewWidth / 2);
			portrait[2] = new SpriteObject(main, "PortraitP2", null, gfx.viewWidth / 2, 0, content.transform, "Menu", 1, 1, 1, true);
			
			if(main.gameData.player2Character == Character.SawJaw)
			{
				portrait[2].SetSprite(portraitSprites[2]);
			}
			else if(main.gameData.player2Character == Character.MowMan)
			{
				portrait[2].SetSprite(portraitSprites[3]);
			}
			else
			{
				portrait[2].SetSprite(portraitSprites[1]);
			}
		}

        easeX = new Easing(0);
        // The output is only read during the car phase, as the 0-to-1 factor for the background
        // lerps.
        easeX.Start(0, 1, 240, false, false, true);

		if(main.game != null) main.game.hud.SetFade(0);

		main.GetFade().FadeOut(null, 8);
	}
	
	public override void Kill()
	{
		// Each reference is cleared after Kill, so a repeated Kill call skips it.
		if(face != null)
		{
			face.Kill();
			face = null;
		}
		
		if(car != null)
		{
			car.Kill();
			car = null;
		}
		
		if(lights != null)
		{
			lights.Kill();
			lights = null;
		}

		if(portrait != null)
		{
			for(int i = 0; i < portrait.Length; i ++)
			{
				portrait[i].Kill();
			}
			portrait = null;
		}
		
		if(background != null)
		{
			for(int i = 0; i < background.Length; i ++)
			{
				background[i].Kill();
			}
			background = null;
		}

		sprites = null;
        portraitSprites = null;

		base.Kill();
	}
	
	public override void Update(bool inUpdateControls)
	{
		time ++;
		
		if(portraitState)
		{
			if(time <= 20)
			{
				// Scale falls from 4.8 at frame 1 through 3 at frame 10 to 1 at frame 20, then
				// stays at 1.
				portrait[1].SetScale(1 + (20 - time) / 5f);
				if(portrait.Length >= 3)
				{
					portrait[2].SetScaleY(1 + (20 - time) / 5f);
                    // Negative X scale mirrors P2's portrait.
                    portrait[2].SetScaleX(-(1 + (20 - time) / 5f));
				}
			}
			
			if(time > 10 && time <= 40)
			{
				// Music volume goes from 1 at frame 10 to 0.5 at frame 25 and 0 at frame 40.
				snd.SetMusicVolume(1 - (time - 10) / 30f);
			}
			
			switch(time)
			{
				case 1:
					snd.PlaySoundFromAssetBundle("Audio/GUI/ChoosePlayerMenu", "FacesImpact", 1, true);
					break;
			
				case 30:
					if(lastSelected != null)
					{
						// The integer Random.Range excludes its maximum, so the clip picked is
						// CharacterSelect1 to CharacterSelect4.
						snd.PlaySoundFromAssetBundle("Audio/Player/" + lastSelected + "/Comments/CharacterSelect", "CharacterSelect" + UnityEngine.Random.Range(1, 5), 1, true);
					}
					break;
			
				case 120:
					// This 30-frame fade ends at frame 150, so the portrait-to-car swap happens
					// while the screen is covered.
					main.GetFade().FadeIn(null, 30);
					break;
			
				case (150):
					//Setup inside
					portraitState = false;
					
					// Resetting lets the car phase count its own frames from zero.
					time = 0;
					snd.PlaySoundFromAssetBundle("audio/gui/computermap/computermap", "CarOutside", 1, true);
					snd.StartMusic("Audio/Music/ComputerTheme", 0, true);

					main.GetFade().FadeOut(null, 60);
                    for (int i = 0; i < portrait.Length; i++) portrait[i].SetActive(false);

                    car.SetActive(true);
					lights.SetActive(true);
					face.SetActive(true);

                    for (int i = 0; i < background.Length; i++) background[i].SetActive(true);
					break;
			}
		}
		else
		{
			float newPos = easeX.FrameEvent();
			// At factor 0.5, layer 5 sits at 0, layer 1 at -68.5 and layer 3 at 124.5. The car and
			// lights are children of layer 5, so they move with it.
			background[1].SetPosX(Mathf.Lerp(0, -137, newPos));
			background[3].SetPosX(Mathf.Lerp(255, -6, newPos));
			background[5].SetPosX(Mathf.Lerp(512, -512, newPos));
			
			if(time <= 60)	snd.SetMusicVolume((float)time / 60);
			
			// The face blinks: on for frames 0 to 4, off for 5 to 9, and so on.
			face.SetActive((time / 5) % 2 == 0);
			
			switch(time)
			{
				case 328:
					// A 15-frame fade that completes at frame 343, when the map starts.
					main.GetFade().FadeIn(null, 15);
					break;
					
				case 343:
					main.gameData.SetMapStatus("intro");
					mainMenu.StartComputerMap(false);
					break;
			}
		}
	}
	
	public override bool ClickStart(int player, int button)
	{
		if(player != 1) return false;
		
		if(portraitState)
		{
			// The car phase has already started this music, so it is restarted only during the
			// portrait phase. Volume is forced to 1 because the fades may have left it lower.
			snd.StartMusic("Audio/Music/ComputerTheme", 0, true);
		}
		snd.SetMusicVolume(1);
		// Skipping sets "area" instead of the "intro" status used by the full playthrough.
		main.gameData.SetMapStatus("area");
		
		main.GetFade().InstantFadeIn();
		mainMenu.StartComputerMap(false);
		
		return true;
	}
}
