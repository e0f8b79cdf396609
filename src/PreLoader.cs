/*
 * Shows a centered splash poster that fades in over 20 frames, stays until 4 seconds of game time
 * have passed since Init, fades out over 20 frames, and then asks mainMenu to start the vignettes.
 * Update raises a frame counter each call and moves through the states "fadein", "wait" and
 * "fadeout", resetting the counter at each switch.
 */
using UnityEngine;

public class PreLoader : MenuPage
{
    private int showTime;
    private float realTime;
    private string showStatus;
    private GameObject poster;
    private SpriteRenderer posterR;

    // Init
    public override void Init(Main inMain)
    {
        menuId = "PreLoader";
        requestController = false;
        base.Init(inMain);

        // Create Poster
        poster = gfx.MakeMenuObject("Poster", "Menu/Splash", gfx.screenWidth / 2, gfx.screenHeight / 2, main.go.transform, "Menu", -1);
        posterR = poster.GetComponent<SpriteRenderer>();
        // Fits the poster to a 3840x2160 reference using the tighter axis, so a 1920x1080 screen
        // gives min(0.5, 0.5) * 100 = 50.
        float scaleFactor = Mathf.Min(gfx.screenWidth / 3840f, gfx.screenHeight / 2160f) * 100;
        gfx.SetScale(poster, scaleFactor, scaleFactor);

        showTime = 0;
        realTime = Time.time;
        // Starts in "fadein", so the poster fades in over 20 frames before the wait.
        showStatus = "fadein";

        main.preferences.InactivateCRTifEnabled();
    }

    // Update
    public override void Update(bool inUpdateControls)
    {
        showTime++;

        if (showStatus == "fadein")
        {
            if (showTime <= 20)
            {
                gfx.SetAlpha(posterR, showTime / 20f);
            }
            else
            {
                showStatus = "wait";
                showTime = 0;
            }
        }
        else if (showStatus == "wait")
        {
            // This is measured from the time stored in Init, so the 20 fade-in frames count toward
            // the 4 seconds.
            if (Time.time > (realTime + 4f))
            {
                showStatus = "fadeout";
                showTime = 0;
            }
        }

        else if (showStatus == "fadeout")
        {
            if (showTime <= 20)
            {
                gfx.SetAlpha(posterR, 1 - (showTime / 20f));
            }
            else
            {
                mainMenu.StartVignette();
            }
        }
    }

    // Kill:
    public override void Kill()
    {
        // remove poster
        GameObject.Destroy(poster);
        posterR = null;

        base.Kill();
    }
}
