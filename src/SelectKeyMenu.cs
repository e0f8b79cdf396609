using System;
using UnityEngine;

/// <summary>
/// Waits for the next key and hands it to the hotkeys page (AssignKey), which refuses keys such as
/// Escape, so those close this page with nothing changed. The key is handed over one update after
/// it went down, so that press never reaches the page beneath as menu input; the menu's own keys
/// do nothing here.
/// </summary>
public class SelectKeyMenu : MenuPage
{
	private static readonly KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));

	private HotkeysMenu parent;
	private KeyCode key = KeyCode.None;		//The key pressed, handed over at the next update

	public SelectKeyMenu(HotkeysMenu inParent, string inLabel)
	{
		parent = inParent;
		headlineString = inLabel;
	}

	public override void Init(Main inMain)
	{
		menuId = "SelectKeyMenu";
		outlineEnabled = true;
		headlineVer = 2;
		subheading = new string[] { inMain.gameText.GetString("pressAnyKey") };
		base.Init(inMain);
	}

	public override void Update(bool inUpdateControls)
	{
		if (!inUpdateControls)
		{
			return;
		}
		if (key != KeyCode.None)
		{
			parent.AssignKey(key);
			Resume();
			return;
		}
		for (int i = 0; i < keys.Length; i++)
		{
			if (keys[i] != KeyCode.None && Input.GetKeyDown(keys[i]))
			{
				key = keys[i];
				return;
			}
		}
	}

	// The base page would unpause here.
	public override bool ClickGamepadStart(int player)
	{
		return false;
	}

	public override void Kill()
	{
		parent = null;
		base.Kill();
	}
}
