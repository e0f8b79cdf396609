/*
 * Drives a checkpoint restart as a per-frame sequence of steps: each Update raises time by one and
 * runs the matching step, and a step that must wait lowers time again so that it reruns on the
 * next frame. The steps prepare player two, start game sound and RestartGame once the game is
 * ready, wait for the level objects, and then reset the gamepad and start play. In dev mode the
 * sequence pauses in "waitDevLoader" until ContinueFromDevLoader sets the status back to "run",
 * and the next frame then runs step 2.
 */
using UnityEngine;

// Restart from a CheckPoint
public class RestartFromCheckpoint : MonoBehaviour
{
    private Main main;
    private Game game;
    private int time;
    private string status;

    // Init
    public void Init(Main inMain)
    {
        main = inMain;
        game = main.game;
        time = 0;
        status = "run";
    }

    // Update
    void Update()
    {
        if (status == "run")
        {
            time++;

            // prepare
            if (time == 1)
            {
                CheckDevLoader();
                // pool adding player two
                main.game.CheckAddPlayerTwo();
            }

            else if (time == 2)
            {
                if (!main.game.IsGameReady(true))
                {
                    time--;
                }
                else
                {
                    main.snd.InitGameSound(true);
                    game.RestartGame(true);
                }
            }

            // wait for game to be ready
            else if (time == 3)
            {
                if (!game.IsGameReady(true))
                    time--;
                else if (!game.levelObjectsLoaded)
                    time--;

                else if (main.devMode)
                {
                    main.devLoader.Kill();
                }
            }

            else if (time == 4)
            {
                // enable Gamepad
                main.gamepad.Reset();
                game.StartPlayGame();
                status = "toGame";
                time = 0;
            }
        }
        else if (status == "toGame")
        {
            time++;
            if (time == 1)
            {
                main.snd.ContinueMusic();
                status = "done";
                main.EndRestartFromCheckPoint();
                // References are dropped only after main has been told the restart ended, and the
                // status "done" keeps Update from using them again.
                main = null;
                game = null;
            }
        }
    }

    private void CheckDevLoader()
    {
        // if devmode create DeveloperLoader. And skip this method and wait for his call:
        if (main.devMode)
        {
            // wait for Dev-Loader:
            status = "waitDevLoader";
            main.StartDevLoader();
        }
    }
    // Continue from Developer Loader
    public void ContinueFromDevLoader()
    {
        status = "run";
    }
}
