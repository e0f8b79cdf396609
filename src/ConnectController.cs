using System.Text;
using UnityEngine.UI;
using UnityEngine;

//Asks the player to put their gamepad as player one
public class ConnectController : MenuPage
{
	private bool found = false; //Have we found player one's gamepad?
	private bool force; //Are we forcing this event?
	private bool reactivateSkull = false; //Used to decide if we need to reactive the skull-item.
	private SpriteObject cancelButton; //Shows what key you can use to get out of it
	//Can this menu be forcefully activated?
	public ConnectController(bool inForce = false) {
		force = inForce;
	}
	public override void Init(Main inMain) {
		menuId = "ConnectController";
		// The large order offset draws this page above the pages below it on the menu stack.
		orderOffset += 1200;
		requestController = false;
		outlineEnabled = true;
		headlineVer = 2;
		headlineString = inMain.gameText.GetString("connectController");
		// The cancel label is built before base.Init, which sets gfx, but it only needs inMain.
		string cancelButtonText = inMain.gameText.GetString("cancel") + ": " + inMain.mainMenu.KeyCodeToString(inMain.gamepad.ActionKey_p0);
		subheading = new string[] {inMain.gameText.GetString("pressAnyButton")};
		base.Init (inMain);
		if(!string.IsNullOrEmpty(cancelButtonText)) {
			int[] cancelButtonSize = gfx.GetSmallTextSize(cancelButtonText, 4);
			// The label is parented to mainMenu.go and positioned 15 units above the bottom edge
			// of the screen, so it is not part of content and must be killed separately.
			cancelButton = new SpriteObject(main, "cancelButton", gfx.GetSmallTextSprite(cancelButtonText, 4, cancelButtonSize), -cancelButtonSize[0] / 2, (gfx.screenHeight / (gfx.maxRes * 2)) - 15, mainMenu.go.transform, "Menu", 80 + orderOffset);
		}
	}
	public override void SetVisible(bool inVisible) {
		if(cancelButton != null) {
			cancelButton.SetActive(inVisible);
		}
		base.SetVisible(inVisible);
	}

	public override void Update (bool inUpdateControls)
	{
		if(inUpdateControls) {
			// Resume happens one update after detection, so the press that was detected is not
			// also handled as menu input.
			if(found) {
				mainMenu.SetGamepad (1);
				Resume ();
			} else if(main.gamepad.SearchForPlayerController(0, true) || (force && main.gamepad.GetPlayerHasController(0))) {
				found = true;
			}
		}
	}

	public override void Kill() {
		if(reactivateSkull && mainMenu.selectorSkull != null) {
			mainMenu.selectorSkull.SetActive(true);
		}
		if(cancelButton != null) {
			cancelButton.Kill();
			cancelButton = null;
		}
		base.Kill();
	}

	//Handlers, we cancel all events related to controllers by returning false.
	public override bool ClickStart(int player, int button) {
		// A forced prompt cannot be dismissed; the player must connect a gamepad.
		if (found || force) {
			return false;
		} else {
			if(player == 1 && button == 0) {
				Resume();
				return true;
			}
			return false;
		}
	}
	public override bool ClickBack(int player) {
		if (found || force) {
			return false;
		} else {
			Resume();
			return true;
		}
	}
	public override bool ClickGamepadStart(int player) {
		return false;
	}
}
