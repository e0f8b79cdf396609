using System.Text;
using UnityEngine.UI;
using UnityEngine;

//Essentially the same as the connect controller except it's on a more temporary basis for a second player
//and uses keyboard for responses. 
//Reference to other connect controller relevant comments.
public class ConnectController2 : MenuPage
{
	private bool found = false;
	private bool force;
	public SpriteObject cancelButton;
	//Can be forcefully activated signalising a change in game status.
	public ConnectController2(bool inForce = false) {
		force = inForce;
	}
	public override void Init(Main inMain) {
		menuId = "ConnectController2";
		requestController = false;
		orderOffset += 1200;
		outlineEnabled = true;
		headlineVer = 2;
		headlineString = inMain.gameText.GetString("connectController2");
		subheading = new string[] {inMain.gameText.GetString("pressAnyButton")};
		string cancelButtonText = inMain.gameText.GetString("cancel") + ": " + inMain.mainMenu.KeyCodeToString(inMain.gamepad.ActionKey_p0);
		base.Init (inMain);
		if(!string.IsNullOrEmpty(cancelButtonText)) {
			int[] cancelButtonSize = gfx.GetSmallTextSize(cancelButtonText, 4);
			cancelButton = new SpriteObject(main, "cancelButton", gfx.GetSmallTextSprite(cancelButtonText, 4, cancelButtonSize), -cancelButtonSize[0] / 2, (gfx.screenHeight / (gfx.maxRes * 2)) - 15, mainMenu.go.transform, "Menu", 80 + orderOffset);
		}
		// Set after base.Init so that any player can answer this page.
		controller = 0;
	}
	public override void SetVisible(bool inVisible) {
		if(cancelButton != null) {
			cancelButton.SetActive(inVisible);
		}
		base.SetVisible(inVisible);
	}

	public override void Kill() {
		if(cancelButton != null) {
			cancelButton.Kill();
			cancelButton = null;
		}
		base.Kill();
	}

	public override void Update (bool inUpdateControls)
	{
		if(inUpdateControls) {
			if(found) {
				mainMenu.SetGamepad (2);
				Resume ();
			} else if(main.gamepad.SearchForPlayerController(1, true) || (force && main.gamepad.GetPlayerHasController(1))) {
				found = true;
			}
		}
	}
	public override bool ClickStart(int player, int button) {
		if (found || force) {
			return false;
		} else {
			if(button == 0) {
				// A press of button 0 from any player cancels the prompt.
				ClickBack(player);
				return true;
			}
		}
		return false;
	}
	public override bool ClickBack(int player) {
		// When forced, player 2 cannot cancel, but other players still can.
		if (found || (force && player == 2)) {
			return false;
		} else {
			// Resume kills this page and clears main, so a copy is kept for the player-count check
			// that follows.
			Main tMain = main; //Store it as we might need it later and we're about to nuke it.
			Resume ();
			// If a forced two-player prompt is cancelled without a second gamepad, the game falls
			// back to one player.
			if(force && tMain.gameData.players == 2 && !tMain.gamepad.GetPlayerHasController(1)) {
				tMain.mainMenu.ChangePlayerNumber(1);
			}
			return true;
		}
	}
	public override bool ClickGamepadStart(int player) {
		return false;
	}
}
