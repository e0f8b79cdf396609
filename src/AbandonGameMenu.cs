using System.Text;
using UnityEngine.UI;
using UnityEngine;

//The in game pause menu
public class AbandonGameMenu : MenuPage
{
	private GameObject background; //Old-style black background.
	public override void Init(Main inMain) {
		menuId = "AbandonGameMenu";
		headlineString = inMain.gameText.GetString ("exitGameMessage");
		selectionStrings = new string[] {inMain.gameText.GetString("levelSelect"), inMain.gameText.GetString("exitToMenu"), inMain.gameText.GetString("exitToDesktop"), inMain.gameText.GetString("cancel")};
		base.Init (inMain);
		// The background is parented to main.go rather than to content, so it is not returned with
		// the branch and has to be destroyed in Kill.
		background = gfx.MakeMenuObject ("ExitBackground", "Menu/GameOver" + main.game.GetSingleActivePlayer().character, gfx.screenWidth / 2, gfx.screenHeight / 2, main.go.transform, "Menu", 99);
	}
	//Handlers
	public override bool ClickStart(int player, int button) {
		if (InputDenied (player)) {
			return false;
		} else {
			// Options 0 to 2 open a confirmation question, and the answer comes back through
			// AnswerQuestion using the same selection value.
			switch (selection) {
			case 0:
				mainMenu.DisplayQuestion ("ExitGame", main.gameText.GetString ("returnToMapGameMessage"), new string[]{main.gameText.GetString ("areYouSureMessage")}, 1);
				break;
			case 1:
				mainMenu.DisplayQuestion ("ExitGame", main.gameText.GetString ("exitMapMessage"), new string[]{main.gameText.GetString ("areYouSureMessage")}, 1);
				break;
			case 2:
				mainMenu.DisplayQuestion ("ExitApplication", main.gameText.GetString ("exitToDesktop"), new string[]{main.gameText.GetString ("areYouSureMessage")}, 1);
				break;
			default:
				// Only the last option, cancel, resumes play, and it restores a 0.7 fade alpha on
				// the way out.
				if(selection == selectionStrings.Length - 1) {
					mainMenu.SetFadeAlpha(0.7f);
					Resume ();
					return true;
				}
				return false;
			}
			return true;
		}
	}
	public override bool ClickBack(int player) {
		if (InputDenied (player)) {
			return false;
		} else {
			Resume ();
			return true;
		}
	}

	//In the case that we have questions that could have been asked, we process their answers here.
	public override void AnswerQuestion(string inCallback, bool inAnswer) {
		if (inCallback == "ExitGame" && inAnswer) {
			main.GetBlackbars ().HideBars ();
			// Both paths use the "ExitGame" callback; selection still tells them apart, because the
			// question page does not change this page's selection.
			if (selection == 0) {
				if (main.gameData.GetMapStatus () != "gamecomplete") {
					main.gameData.SetMapStatus ("level");
				}
				main.game.ContinueLevelComplete (true);
				mainMenu.StartComputerMap (true);
			} else {
				// The status is set to "fade" after CompleteResume, so any later input to this
				// page is refused.
				main.game.gameStatus = "play";
				snd.StopWeaponLoops();
				main.game.ClickResetGame ();
				mainMenu.CompleteResume ();
				status = "fade";
			}
		} else if (inCallback == "ExitApplication" && inAnswer) {
			Application.Quit();
		}
	}
	public override void Kill() {
		GameObject.Destroy(background);
		base.Kill ();
	}
}
