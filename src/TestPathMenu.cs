using UnityEngine;

// A simple Test menu
public class TestPathMenu : MenuPage
{
    // Init this menu:
    public override void Init(Main inMain)
    {
        menuId = "TestPathMenu";
        headlineString = "select test path";
        // Entries in the order they are listed for the page.
        selectionStrings = new string[4] { "open", "hoodlum-misconducts", "heatseekers", "no.1" };

        base.Init(inMain);
    }

    // Check Start-Button:
    public override bool ClickStart(int player, int button)
    {
        // Returning false leaves the press unhandled.
        if (InputDenied(player))
            return false;

        // check joystick buttons, A is 0
        if (button != 0)
            return false;
        // Moves on only once preferences are initialized; until then button A does nothing.
        if (main.preferences.prefrencesInitialized)
        {
            mainMenu.StartVignette();
            return true;
        }
        return false;
    }
}
