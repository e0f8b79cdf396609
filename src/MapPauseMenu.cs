/*
 * Pause menu on the world map that numbers its rows in Init and routes a confirmed row to the
 * player menu, a join or leave question, options, cheats or a quit question. Back and a yes to the
 * quit question both call Resume. Kill resumes the music before the base teardown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using Rewired;


/// <summary>
/// Pause menu on the world map. Row indices are assigned at runtime, so hidden rows leave no gaps.
/// A field left at -1 never matches selection.
/// </summary>
public class MapPauseMenu : MenuPage {

    int resume = -1;
    int changeChar = -1;
    int changePlayer = -1;
    int option = -1;
    int devMenu = -1;
    int cheatMenu = -1;
    int quit = -1;

    public override void Init(Main inMain) {
        menuId = "MapPauseMenu";
        outlineEnabled = true;

        headlineString = inMain.gameText.GetString("gamePaused");

        // Rows are numbered in display order: resume, change character, join or kick, options,
        // cheats when CheatAllowed, then quit. That gives 5 or 6 rows.
        int i = 0;
        resume = i++;
        changeChar = i++;
        changePlayer = i++;
        option = i++;
        if (inMain.gameData.CheatAllowed) {
            cheatMenu = i++;
        }
        quit = i++;

        // Sized by the counter so the array matches the rows numbered above.
        selectionStrings = new string[i];
        if (resume != -1) {
            selectionStrings[resume] = inMain.gameText.GetString("resume");
        }
        if (changeChar != -1) {
            selectionStrings[changeChar] = inMain.gameText.GetString("changeCharacter");
        }
        if (changePlayer != -1) {
            // The label depends on whether two players are already in the game.
            selectionStrings[changePlayer] = inMain.gameData.players == 2 ? inMain.gameText.GetString("kickPlayer2") : inMain.gameText.GetString("joinPlayer2");
        }
        if (option != -1) {
            selectionStrings[option] = inMain.gameText.GetString("options");
        }
        if (devMenu != -1) {
            selectionStrings[devMenu] = "developer menu";
        }
        if (cheatMenu != -1) {
            selectionStrings[cheatMenu] = inMain.gameText.GetString("cheatMenu");
        }
        if (quit != -1) {
            selectionStrings[quit] = inMain.gameText.GetString("quit");
        }

        base.Init(inMain);
    }

    public override bool ClickStart(int player, int button) {
        if (InputDenied(player) || button != 0) {
            return false;
        }

        // Checked in order against the numbered rows. A selection that matches no row returns
        // false.
        if (selection == resume) {		//resume
            ClickBack(player);
            return true;
        }
        if (selection == changeChar) {		//change character
            mainMenu.StartChoosePlayerMenu("ComputerMap");
            return true;
        }
        if (selection == changePlayer) {	//join/leave second player
            if (main.gameData.players == 2) {
                mainMenu.QuestionLeave(false);
            } else {
                mainMenu.QuestionJoin();
            }
            return true;
        }
        if (selection == option) {		//go to options
            mainMenu.AddSubMenu(new SubOptionMenu(), true);
            return true;
        }
        if (selection == devMenu) {		//go to dev menu
            mainMenu.AddSubMenu(new DebugMenu(), true);
            return true;
        }
        if (selection == cheatMenu) {		//go to cheat menu
            mainMenu.AddSubMenu(new CheatMenu(), true);
            return true;
        }
        if (selection == quit) {		//quit game
            main.mainMenu.DisplayQuestion("ToMenu", main.gameText.GetString("exitMapMessage"), null, 1);
            return true;
        }
        return false;
    }

    public override bool ClickBack(int player) {
        if (InputDenied(player)) {
            return false;
        }

        Resume();
        return true;
    }

    public override bool ChangedPlayerNumber() {
        // Index 2 is always changePlayer, because the three rows before it are never skipped. The
        // row is relabelled after a join or leave.
        selectionStrings[2] = main.gameData.players == 2 ? main.gameText.GetString("kickPlayer2") : main.gameText.GetString("joinPlayer2");
        UpdateSelection(2);
        return false;
    }

    public override void AnswerQuestion(string inCallback, bool inAnswer) {
        // Only a yes to the "ToMenu" question is handled here, and it calls Resume.
        if (inCallback == "ToMenu" & inAnswer) {
            Resume();
        }
    }

    public override void Kill() {
        snd.ResumeMusic();
        base.Kill();
    }
}
