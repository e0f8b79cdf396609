using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Console text on the computer screen, typed one character a FrameEvent with a ■ cursor behind
/// it. Each StartText types a new line at (x, y); a line on the same y replaces the one there.
/// </summary>
public class ComputerText
{
	private Main main;
	private Gfx gfx;
	private ComputerMap computerMap;
	private Transform parent;

	private List<SpriteObject> lines = new List<SpriteObject>();
	private SpriteObject line;
	private SpriteObject cursor;
	private string text;
	private bool large;
	private int typed;
	private int time;

	public ComputerText(Main inMain, ComputerMap inComputerMap, Transform inParent)
	{
		main = inMain;
		gfx = main.gfx;
		computerMap = inComputerMap;
		parent = inParent;
	}

	/// <summary>
	/// inLarge picks the normal font, otherwise the small one.
	/// </summary>
	public void StartText(string inText, int inX, int inY, bool inLarge)
	{
		for (int i = lines.Count - 1; i >= 0; i--) {
			if (lines[i].y == inY) {
				lines[i].Kill();
				lines.RemoveAt(i);
			}
		}
		text = inText;
		large = inLarge;
		typed = 0;
		time = 0;
		line = new SpriteObject(main, "ComputerText", null, inX, inY, parent, "Menu", 30);
		lines.Add(line);
		if (cursor != null) {
			cursor.Kill();
		}
		cursor = new SpriteObject(main, "ComputerTextCursor", large ? gfx.GetTextSprite("■", 3) : gfx.GetSmallTextSprite("■", 3), inX, inY, parent, "Menu", 30);
	}

	public void FrameEvent()
	{
		if (line == null) {
			return;
		}
		time++;
		if (typed < text.Length) {
			typed++;
			if (typed == 1) {
				computerMap.StartTypeSound();
			}
			string tShown = text.Substring(0, typed);
			int[] tSize = large ? gfx.GetTextSize(tShown, 3) : gfx.GetSmallTextSize(tShown, 3);
			line.SetSprite(large ? gfx.GetTextSprite(tShown, 3, tSize) : gfx.GetSmallTextSprite(tShown, 3, tSize));
			cursor.SetPosX(line.x + tSize[0] + 1);
			if (typed == text.Length) {
				computerMap.StopTypeSound();
				time = 0;
			}
			return;
		}
		// Typed out: the cursor blinks, 8 frames on and 8 off.
		cursor.SetActive(time % 16 < 8);
	}

	public void HideText()
	{
		if (line != null && typed < text.Length) {
			computerMap.StopTypeSound();
		}
		for (int i = 0; i < lines.Count; i++) {
			lines[i].Kill();
		}
		lines.Clear();
		line = null;
		if (cursor != null) {
			cursor.Kill();
			cursor = null;
		}
	}

	public void Kill()
	{
		HideText();
		main = null;
		gfx = null;
		computerMap = null;
		parent = null;
	}
}
