/*
 * Builds one exhibit sprite for each entry of CaseX at the level's start height, all hidden at
 * first; activating and inactivating the object shows or hides every case together, and Kill
 * destroys them.
 */
using UnityEngine;

// The exhibits of the museum hall in 4-3: display cases standing along the floor, shown while
// they are near the screen.
public class Museum : GeneralObject
{
	private static readonly int[] CaseX = { 2300, 2460, 2620, 2780 };
	private GameObject[] cases = new GameObject[CaseX.Length];

	public Museum(Main inMain)
	{
		// The object sits midway between the outer cases: (2300 + 2780) / 2 = 2540.
		SetGeneralVars(inMain, (CaseX[0] + CaseX[CaseX.Length - 1]) / 2, (int)inMain.game.level.startY);
		// Half the span of the cases, (2780 - 2300) / 2 = 240, reaching from the centre to each
		// outer case.
		SetMargins((CaseX[CaseX.Length - 1] - CaseX[0]) / 2, 0);
		for (int i = 0; i < CaseX.Length; i++)
		{
			cases[i] = gfx.MakeGameObject("Exhibit", null, CaseX[i], (int)y, gfx.levelSprite.transform, "Walls", -5);
			// Case i takes frame i of the exhibits sheet, so each case shows a different frame.
			gfx.SetSprite(cases[i], gfx.GetLevelGfxFrame("LevelObjects/Exhibits", i));
			cases[i].SetActive(false);
		}
	}

	public override void ActivateObject()
	{
		Show(true);
	}

	public override void InactivateObject()
	{
		Show(false);
	}

	private void Show(bool inVal)
	{
		foreach (GameObject tCase in cases)
		{
			tCase.SetActive(inVal);
		}
	}

	public override void Kill()
	{
		isOK = false;
		foreach (GameObject tCase in cases)
		{
			UnityEngine.Object.Destroy(tCase);
		}
	}
}
