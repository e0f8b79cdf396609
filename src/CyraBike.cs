using UnityEngine;

// 4-4: Cyra's motorbike, parked in the street beside her limousine; shown while on screen.
public class CyraBike : GeneralObject
{
	private SpriteObject bike;

	public CyraBike(Main inMain)
	{
		SetGeneralVars(inMain, (int)inMain.game.level.startX + 320, (int)inMain.game.level.startY);
		Sprite tSprite = gfx.GetLevelGfxFrame("LevelObjects/Anims/CyraBike", 0);
		// Its top left corner is drawn at the place: it stands on the ground centred on x.
		bike = new SpriteObject(main, "CyraBike", tSprite, (int)(x - tSprite.rect.width / 2), (int)(y - tSprite.rect.height), null, "Walls", 0, 1f, 1f, false);
		SetMargins((int)tSprite.rect.width, (int)tSprite.rect.height);
	}

	public override void ActivateObject()
	{
		bike.SetActive(true);
	}

	public override void InactivateObject()
	{
		bike.SetActive(false);
	}

	public override void Kill()
	{
		isOK = false;
		if (bike != null)
		{
			bike.Kill();
			bike = null;
		}
	}
}
