using UnityEngine;

/// <summary>
/// Waits for the next button of the player's pad (gamepad.DoCheckButtons: the first one released)
/// and hands it to the gamepad page (AssignButton). Buttons held when the page opens are let go
/// first, so the press that opened it is not taken. Every pad button can be chosen, so only the
/// keyboard cancels: Escape, Backspace or the player's action key. Both are acted on one update
/// later, so neither reaches the page beneath as menu input.
/// </summary>
public class SelectButtonMenu : MenuPage
{
	private GamePadMenu parent;
	private int player;
	private bool armed;				//No button was held since the page opened
	private bool done;				//Act at the next update
	private string button = "";		//The button chosen; "" cancels

	public SelectButtonMenu(GamePadMenu inParent, string inLabel, int inPlayer)
	{
		parent = inParent;
		headlineString = inLabel;
		player = inPlayer;
	}

	public override void Init(Main inMain)
	{
		menuId = "SelectButtonMenu";
		outlineEnabled = true;
		headlineVer = 2;
		subheading = new string[] { inMain.gameText.GetString("pressAnyButton") };
		base.Init(inMain);
	}

	public override void Update(bool inUpdateControls)
	{
		if (!inUpdateControls)
		{
			return;
		}
		GamePad tPad = main.gamepad;
		if (done)
		{
			if (button != "")
			{
				parent.AssignButton(button);
			}
			Resume();
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(player == 1 ? tPad.ActionKey_p0 : tPad.ActionKey_p1))
		{
			done = true;
			return;
		}
		if (!armed)
		{
			armed = !tPad.GetAnyButton(player - 1);
			return;
		}
		button = tPad.DoCheckButtons(player == 1);
		done = button != "";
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
