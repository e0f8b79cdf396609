/*
 * Shows a centered background. Once it has been in "show" for more than 60 frames, any key starts
 * a 40-frame fade, and the intro starts when the fade is done.
 */
using UnityEngine;

// A simple Test menu
public class TestGreetingMenu : MenuPage
{
    private GameObject background;

    // Init this menu:
    public override void Init(Main inMain)
    {
        menuId = "TestGreetingMenu";
        base.Init(inMain);
        background = gfx.MakeMenuObject("Background", "Menu/HuntdownBeta", gfx.screenWidth / 2, gfx.screenHeight / 2, null, "Menu", -2);
        // adapt to screen height
        float scaleFactor = 1f;
        // The background is scaled only outside the range of 680 to 1080 pixels of height: 1440
        // gives 1440/1080 ≈ 1.33, 540 gives 540/680 ≈ 0.79, and 900 keeps a scale of 1.
        if (gfx.screenHeight > 1080)
        {
            scaleFactor = gfx.screenHeight / 1080f;
        }
        else if (gfx.screenHeight < 680)
        {
            scaleFactor = gfx.screenHeight / 680f;
        }
        gfx.SetScale(background, scaleFactor, scaleFactor);
    }

    // Update the menu:
    public override void Update(bool inUpdateControls)
    {
        time++;

        // outro
        if (status == "fadeOut" && time >= 40)
        {
            mainMenu.StartIntro();
        }
    }

    // Any Key has been pressed:
    public override bool ClickAnykey()
    {
        if (status == "show" && time > 60)
        {
            status = "fadeOut";
            time = 0;
            main.GetFade().FadeIn(null, 40);
        }

        // A key press is reported as handled even when it is ignored.
        return true;
    }

    // Kill this menu:
    public override void Kill()
    {
        GameObject.Destroy(background);
        background = null;

        base.Kill();
    }
}
