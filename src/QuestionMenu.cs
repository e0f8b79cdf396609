/*
 * Asks a yes/no question, closes itself and passes the answer to the main menu under the callback
 * ID given at construction. Back and gamepad start both count as no.
 */
using System.Text;
using UnityEngine.UI;
using UnityEngine;

//Asks the player a yes/no question and alerts the main game with response
public class QuestionMenu : MenuPage
{
	private string callback; //What ID are we using when answering?
	private bool interactionBlocked; //Turn off answers after we've answered once.

	public QuestionMenu(string inCallback, string inQuestion, string[] inSubheading, int inController) {
		headlineString = inQuestion;
		subheading = inSubheading;
		callback = inCallback;
		controller = inController;
	}
	public override void Init(Main inMain) {
		menuId = "QuestionMenu";
		outlineEnabled = true;
		headlineVer = 2;
		selectionStrings = new string[] { inMain.gameText.GetString("yes"), inMain.gameText.GetString("no") };
		base.Init (inMain);
	}
	public override bool ClickStart(int player, int button) {
		if (InputDenied (player) || interactionBlocked) {
			return false;
		} else if(selection == 0) {
			// Kill sets mainMenu to null, so the reference is kept in a local before Resume and
			// the answer is sent through that copy.
			MainMenu tMenu = mainMenu;
			Resume ();
			tMenu.AnswerQuestion(callback, true);
			return true;
		} else if(selection == 1) {
			MainMenu tMenu = mainMenu;
			Resume ();
			tMenu.AnswerQuestion(callback, false);
			return true;
		}
		return false;
	}
	public override bool ClickBack(int player) {
		if(InputDenied (player) || interactionBlocked) {
			return false;
		} else {
			MainMenu tMenu = mainMenu;
			Resume ();
			tMenu.AnswerQuestion(callback, false);
			return true;
		}
	}
	public override bool ClickGamepadStart(int player) {
		// Gamepad start answers no here, where MenuPage would unpause instead.
		return ClickBack (player);
	}
}
