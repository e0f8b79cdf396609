/*
 * Shows a message with a single OK option and closes itself on confirm or back. Only the
 * controller given at construction may answer, and 0 lets any player answer.
 */
using System.Text;
using UnityEngine.UI;
using UnityEngine;

//Generic menu page for showing alert messages to player
public class MessageMenu : MenuPage
{
	public MessageMenu(string inMessage, string[] inSubheading = null, int inController = 1) {
		headlineString = inMessage;
		subheading = inSubheading;
		controller = inController;
	}
	public override void Init(Main inMain) {
		menuId = "MessageMenu";
		outlineEnabled = true;
		headlineVer = 2;
		selectionStrings = new string[] { inMain.gameText.GetString("ok") };
		base.Init (inMain);
	}
	public override bool ClickStart(int player, int button) {
		if (InputDenied (player)) {
			return false;
		} else if(button == 0) {
			// The page closes through ClickBack, but this method returns false in every case.
			ClickBack(player);
		}
		return false;
	}
	public override bool ClickBack(int player) {
		if (InputDenied (player)) {
			return false;
		} else {
			Resume ();
			return true;
		}
	}
}
