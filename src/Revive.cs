/*
 * Three on-screen signs drawn as child objects of the level sprite. ReviveSign sits above a revive
 * spot and shows "revive" or "reboot" text picked by the dead player's character, a two-digit
 * countdown, a blinking action-button prompt and a progress bar. ReviveTimeSign follows the same
 * spot but pins itself to the left or right screen edge, or points up or down, so it stays
 * visible. ScorePopup is a pooled score sprite that rises, shrinks and fades, and can start the
 * level end. Each class keeps a string status that its FrameEvent dispatches on every frame:
 * StartSign or ShowScore begins the animation, and the fade paths end in Clear.
 */
using System;
using System.Text;
using UnityEngine;
using Random = UnityEngine.Random;

#pragma warning disable 649

/// <summary>
/// Built once per RevivePlayer and kept hidden until StartSign; status moves idle to show to
/// fadeOut and back to idle, or to killed after Kill.
/// </summary>
public class ReviveSign : PlayObject
{
    private Game             game;
    private Gfx              gfx;
    /// <summary>
    /// sprite is the parent transform that moves and scales the whole sign; the other objects are
    /// its children, positioned by the Pos fields in its local space.
    /// </summary>
    private GameObject       sprite,sign,nr1,nr2,btn,bar,text;
    private SpriteRenderer   signRenderer,nr1Renderer,nr2Renderer,btnRenderer,barRenderer,textRenderer;
    private Vector3          spritePos,signPos,nr1Pos,nr2Pos,btnPos,barPos,barScale,textPos;
    private string           status;
    /// <summary>
    /// time counts fade-out frames; btnAnim counts frames for the button blink in DoShow.
    /// </summary>
    private int              time,btnAnim;
    private float            x,y,sizeVal;
    private Vector3          signScale;
    private Sprite[]         btnSprites,textSprites;
    private Sprite[]         numberGfx;
    private int[]            textWidth;
    private RevivePlayer     revivePlayer;
    /// <summary>
    /// The countdown second last drawn by ShowReviveTime; digits are only swapped when the value
    /// changes.
    /// </summary>
    private int              showTime;
    /// <summary>
    /// Drives the pop-in scale: DoScale turns each FrameEvent value into a size of (100 - value) /
    /// 100.
    /// </summary>
    private Boing            sizeBoing = new Boing (0.2f,0.6f);

    public ReviveSign(Main inMain,RevivePlayer inRevivePlayer)
    {
        main                      = inMain;
        game                      = main.game;
        gfx                       = main.gfx;

        status                    = "idle";
        revivePlayer              = inRevivePlayer;

        sprite                    = new GameObject();
        // The parent keeps this position object, and UpdatePos writes it back, so only its x and y
        // ever change.
        spritePos                 = sprite.transform.position;
        sprite.transform.parent   = gfx.levelSprite.transform;

        sign                      = gfx.MakeGameObject("revive sign",null,0,0,sprite.transform  ,"GUI",0);
        nr1                       = gfx.MakeGameObject("revive nr1", null,0,0,sprite.transform  ,"GUI",0);
        nr2                       = gfx.MakeGameObject("revive nr2", null,0,0,sprite.transform  ,"GUI",0);
        btn                       = gfx.MakeGameObject("revive btn", null,0,0,sprite.transform  ,"GUI",0);
        bar                       = gfx.MakeGameObject("revive bar", null,0,0,sprite.transform  ,"GUI",10);
        text                      = gfx.MakeGameObject("revive text",null,0,0,sprite.transform  ,"GUI",0);

        numberGfx                 = gfx.GetGameGfx("BigNumbers");
        signRenderer              = sign.GetComponent<SpriteRenderer>();
        nr1Renderer               = nr1.GetComponent<SpriteRenderer>();
        nr2Renderer               = nr2.GetComponent<SpriteRenderer>();
        btnRenderer               = btn.GetComponent<SpriteRenderer>();
        barRenderer               = bar.GetComponent<SpriteRenderer>();
        textRenderer              = text.GetComponent<SpriteRenderer>();

        // Local transform values are copied into fields so later code can edit single components
        // and assign the whole vector back in UpdatePos.
        signScale                 = sign.transform.localScale;
        nr1Pos                    = nr1.transform.localPosition;
        nr2Pos                    = nr2.transform.localPosition;
        signPos                   = sign.transform.localPosition;
        btnPos                    = btn.transform.localPosition;
        barPos                    = bar.transform.localPosition;
        barScale                  = bar.transform.localScale;
        textPos                   = text.transform.localPosition;

        // Must come before StartSign, which reads textWidth and textSprites.
        GenerateText();
        // set gfx init positions
        textPos.y                = 7;
        signPos.x                = -31;
        signPos.y                = -3;
        nr1Pos.y                 = 7;
        nr2Pos.y                 = 7;
        // SetActive recomputes btnPos.x from the button sprite width, so this -6 is replaced at
        // the SetActive(false) call below.
        btnPos.x                 = -6;
        btnPos.y                 = -13;
        barPos.x                 = -30;
        barPos.y                 = -3;
        barScale.x               = 30;

        signRenderer.sprite       = gfx.GetGameGfxFrame("InfoSign",6);

        // The digit sprites are taken from index 10 plus the digit, so both start on the entry for
        // zero.
        nr1Renderer.sprite        = numberGfx[10];
        nr2Renderer.sprite        = numberGfx[10];

        // Must run before SetActive, which indexes btnSprites.
        GenerateButtonArray();
        barRenderer.sprite        = game.hud.GetGfx("revivebar");
        bar.transform.localScale  = barScale;

        // Starts hidden; StartSign shows every part again.
        SetActive(false);
    }

    /// <summary>
    /// Renders both captions once and keeps their pixel widths; index 0 holds "revive", index 1
    /// holds "reboot", matching the character check in StartSign.
    /// </summary>
    public void GenerateText()
    {
        textSprites         = new Sprite[2];
        textWidth           = new int[2];

        string tmpString    = main.gameText.GetString("revive");
        int[] tmpSize       = gfx.GetTextSize(tmpString,0,true);
        textWidth[0]        = tmpSize[0];
        textSprites[0]      = gfx.GetTextSprite(tmpString,1,tmpSize,true);

        tmpString           = main.gameText.GetString("reboot");
        tmpSize             = gfx.GetTextSize(tmpString,0,true);
        textWidth[1]        = tmpSize[0];
        textSprites[1]      = gfx.GetTextSprite(tmpString,1,tmpSize,true);
    }

    /// <summary>
    /// Scales the bar horizontally to 61 times the progress; for example 0.5 gives (int)30.5 = 30.
    /// Negative input is clamped to an empty bar.
    /// </summary>
    public void ShowReviveProgress(float inVal)
    {
        if (inVal < 0)
        {
            inVal             = 0;
        }
        barScale.x            = (int)(61 * inVal);
        bar.transform.localScale = barScale;
    }

    /// <summary>
    /// Four prompt sprites in two pairs. Entries 0 and 1 use player one's bindings
    /// (GetUsesIconography(1), ActionKey_p0), entries 2 and 3 player two's. In each pair the first
    /// entry is the button code or the key name, and the second is the button code or a fixed
    /// markup string, lowercased; DoShow alternates between the two.
    /// </summary>
    public void GenerateButtonArray()
    {
        btnSprites           = new Sprite[]
                               {
                                   gfx.GetSmallTextSprite(main.gamepad.GetUsesIconography(1) ? main.mainMenu.StringToButtonCode(main.gamepad.GetAssignedActionButton(true,false)) : main.mainMenu.KeyCodeToString(main.gamepad.ActionKey_p0)                  ,0,null,true),
                                   gfx.GetSmallTextSprite((main.gamepad.GetUsesIconography(1) ? main.mainMenu.StringToButtonCode(main.gamepad.GetAssignedActionButton(true,false)) : "#k□#").ToLower(),0,null,true),
                                   gfx.GetSmallTextSprite(main.gamepad.GetUsesIconography(2) ? main.mainMenu.StringToButtonCode(main.gamepad.GetAssignedActionButton(false,false)) : main.mainMenu.KeyCodeToString(main.gamepad.ActionKey_p1)                 ,0,null,true),
                                   gfx.GetSmallTextSprite((main.gamepad.GetUsesIconography(2) ? main.mainMenu.StringToButtonCode(main.gamepad.GetAssignedActionButton(false,false)) : "#k□#").ToLower(),0,null,true),
                               };
    }

    /// <summary>
    /// Besides toggling every child, this resets the button to the first sprite of its pair and
    /// centres it on its width, even when hiding.
    /// </summary>
    private void SetActive(bool inVal)
    {
        sprite.SetActive(inVal);

        sign.SetActive(inVal);

        nr1.SetActive(inVal);
        nr2.SetActive(inVal);

        btn.SetActive(inVal);
        // playerNr 1 picks entries 2 and 3; any other number picks 0 and 1.
        btnRenderer.sprite       = btnSprites[revivePlayer.playerNr == 1 ? 2 : 0];
        btnPos.x                 = - btnRenderer.sprite.rect.width / 2;

        bar.SetActive(inVal);
        text.SetActive(inVal);
    }

    public void Clear()
    {
        SetActive(false);
        status = "idle";
    }

    /// <summary>
    /// Destroys the children before their parent sprite, then drops the shared references; status
    /// "killed" matches no FrameEvent branch, so later frames only return the false isOK.
    /// </summary>
    public override void Kill()
    {
        game.DestroyGameObject(sign);
        game.DestroyGameObject(nr1);
        game.DestroyGameObject(nr2);
        game.DestroyGameObject(btn);
        game.DestroyGameObject(bar);
        game.DestroyGameObject(text);
        game.DestroyGameObject(sprite);

        sign         = null;
        sprite       = null;
        btnSprites   = null;
        textSprites  = null;
        nr1          = null;
        nr2          = null;
        btn          = null;

        gfx          = null;
        game         = null;
        main         = null;

        isOK         = false;
        status       = "killed";
    }

    /// <summary>
    /// Idle returns at once; show runs the blink and pop-in scale, and fadeOut shrinks then clears.
    /// </summary>
    public override bool FrameEvent()
    {
        if (status == "idle")
        {
            return isOK;
        }
        else if (status == "show")
        {
            DoShow();
        }
        else if (status == "fadeOut")
        {
            DoFadeOut();
        }
        return isOK;
    }

    /// <summary>
    /// A call while fading is ignored so the ten-frame countdown is not restarted, and a call while
    /// idle is ignored so a hidden sign does not reappear.
    /// </summary>
    public void StartFadeOut()
    {
        if (status == "fadeOut" || status == "idle")
        {
            return;
        }
        time = 0;
        status = "fadeOut";
    }

    public void StartSign()
    {
        // The sign is anchored 60 units above the revive spot; UpdatePos flips y, because these
        // game coordinates run opposite to Unity's.
        x = revivePlayer.x;
        y = revivePlayer.y - 60;

        sizeBoing.Start(80);

        SetActive(true);

        status = "show";

        // The MowMan character gets the "reboot" caption, every other character "revive".
        if (revivePlayer.deadPlayer.character == Character.MowMan)
        {
            // Centres caption plus digits on the anchor. With a caption width of 40: textPos.x =
            // -(56) / 2 = -28, nr1 at -28 + 40 + 2 = 14, nr2 7 further at 21.
            textPos.x         = -(textWidth[1] + 16) / 2;
            nr1Pos.x          = textPos.x + textWidth[1] + 2;
            nr2Pos.x          = nr1Pos.x + 7;

            textRenderer.sprite = textSprites[1];

        }
        else
        {
            textPos.x         = -(textWidth[0] + 16) / 2;
            nr1Pos.x          = textPos.x + textWidth[0] + 2;
            nr2Pos.x          = nr1Pos.x + 7;
            
            textRenderer.sprite = textSprites[0];
        }

        // reviveTime is counted in frames at 60 per second. For example, 750 gives 12 seconds, so
        // nr1 shows digit 1 (index 11) and nr2 shows digit 2 (index 12); values of 100 seconds or
        // more would index past two digits.
        int tmpTime = Mathf.FloorToInt(revivePlayer.reviveTime / 60);
        if (tmpTime < 0)
        {
            tmpTime = 0;
        }
        nr1Renderer.sprite    = numberGfx[10 + Mathf.FloorToInt(tmpTime / 10)];
        nr2Renderer.sprite    = numberGfx[10 + tmpTime % 10];
        // This is the only place in the class that applies the position fields to the transforms.
        UpdatePos();
    }

    /// <summary>
    /// Called from outside to refresh the countdown; it uses the same frames-to-seconds rule as
    /// StartSign but only touches the sprites when the second changes.
    /// </summary>
    public void ShowReviveTime()
    {
        int tmpTime = Mathf.FloorToInt(revivePlayer.reviveTime / 60);
        if (tmpTime < 0)
        {
            tmpTime = 0;
        }
        if (tmpTime != showTime)
        {
            // there is a change
            showTime                = tmpTime;
            nr1Renderer.sprite      = numberGfx[10 + Mathf.FloorToInt(showTime / 10)];
            nr2Renderer.sprite      = numberGfx[10 + showTime % 10];
        }
    }

    /// <summary>
    /// Assuming the Boing value decays from its start amount toward 0, the sign grows from 0.2
    /// (value 80) to full size 1 (value 0).
    /// </summary>
    private void DoScale()
    {
        sizeVal                        = (100 - sizeBoing.FrameEvent()) / 100;
        signScale.x = signScale.y      = sizeVal;
        ScaleSign();
    }

    private void ScaleSign()
    {
        sprite.transform.localScale     = signScale;
    }

    /// <summary>
    /// The blink cycle: at frame 10 the second sprite of the pair is shown, at 20 the first returns
    /// and the counter drops to 1. After the first pass the sprite therefore changes every 10 and 9
    /// frames in turn.
    /// </summary>
    private void DoShow()
    {
        btnAnim++;
        if (btnAnim == 10)
        {
            btnRenderer.sprite = btnSprites[revivePlayer.playerNr == 1 ? 3 : 1];
            btnPos.x =  (int)(-btnRenderer.sprite.rect.width / 2);
            // A second sprite 12 or more pixels wide gives btnPos.x of -6 or less, and the button
            // is then blanked for that half of the blink.
            if (btnPos.x <= -6)
            {
                btnRenderer.sprite = null;
            }
        }
        else if (btnAnim == 20)
        {
            btnRenderer.sprite = btnSprites[revivePlayer.playerNr == 1 ? 2 : 0];
            btnPos.x = -btnRenderer.sprite.rect.width / 2;
            btnAnim = 1;
        }

        DoScale();
    }

    /// <summary>
    /// Shrinks the whole sign linearly over nine frames (time 3 gives scale 0.7), then Clear hides
    /// it on the tenth frame and returns to idle.
    /// </summary>
    private void DoFadeOut()
    {
        time++;
        if (time < 10)
        {
            sizeVal                       = (float)(1.0 - time / 10.0);
            signScale.x = signScale.y     = sizeVal;

            ScaleSign();
            return;
        }

        Clear();
    }


    private void UpdatePos()
    {
        // Position is truncated to whole units; y is negated because the game's y axis points the
        // other way.
        spritePos.x                    = (int)x;
        spritePos.y                    = (int)(-y);
        sprite.transform.localPosition = spritePos;

        sign.transform.localPosition   = signPos;
        nr1.transform.localPosition    = nr1Pos;
        nr2.transform.localPosition    = nr2Pos;

        btn.transform.localPosition    = btnPos;
        bar.transform.localPosition    = barPos;
        text.transform.localPosition   = textPos;
    }
}

/// <summary>
/// A compact locator for the revive spot. Each frame it repositions to point at the spot from
/// whichever screen edge or direction keeps it visible.
/// </summary>
public class ReviveTimeSign : PlayObject
{
    private Game             game;
    private Gfx              gfx;
    private GameObject       sprite,sign,arrow,nr1,nr2;
    private SpriteRenderer   signRenderer,arrowRenderer,nr1Renderer,nr2Renderer;
    private Vector3          spritePos,signPos,arrowPos,nr1Pos,nr2Pos;
    private Sprite[]         frames;
    /// <summary>
    /// signStatus remembers which arrow sprite is set, so each Show* method swaps the sprite only
    /// on a direction change; it starts as "down" to match the frames[2] arrow set in the
    /// constructor.
    /// </summary>
    private string           signStatus = "down",status;
    private int              time;
    private float            x,y;
    private float            myRes,camWidth,camHeight;
    /// <summary>
    /// boingY holds the last bob offset; only ShowDown advances it, and the other directions reuse
    /// the stored value.
    /// </summary>
    private float            camX,camY,sizeVal,boingY;
    private Vector3          signScale;
    private RevivePlayer     revivePlayer;
    private int              showTime;
    private Sprite[]         textGfx,numberGfx;
    private int              textWidth;
    private int[]            textWidthArray;
    private Boing            sizeBoing = new Boing (0.2f,0.6f);
    /// <summary>
    /// A slow, long bob used for the vertical bounce of the downward-pointing sign.
    /// </summary>
    private Boing            boing     = new Boing (0.005f,1.0f);


    public ReviveTimeSign(Main inMain,RevivePlayer inRevivePlayer)
    {
        main                            = inMain;
        game                            = main.game;
        gfx                             = main.gfx;
        // myRes is used in DoShow to convert game.camX into the same units as the player position.
        myRes                           = gfx.myRes;
        camWidth                        = game.camWidth;
        camHeight                       = game.camHeight;

        revivePlayer                    = inRevivePlayer;

        status                          = "idle";

        frames                          = gfx.GetGameGfx("InfoSign");

        sprite                          = new GameObject();
        spritePos                       = sprite.transform.position;
        sprite.transform.parent         = gfx.levelSprite.transform;

        sign                            = gfx.MakeGameObject("revive sign", null,0,0,sprite.transform  ,"GUI",0);
        arrow                           = gfx.MakeGameObject("revive arrow",null,0,0,sprite.transform  ,"GUI",0);
        nr1                             = gfx.MakeGameObject("revive nr1",  null,0,0,sprite.transform  ,"GUI",0);
        nr2                             = gfx.MakeGameObject("revive nr2",  null,0,0,sprite.transform  ,"GUI",0);

        numberGfx                       = gfx.GetGameGfx("SmallNumbers");

        signRenderer                    = sign.GetComponent<SpriteRenderer>();
        arrowRenderer                   = arrow.GetComponent<SpriteRenderer>();
        nr1Renderer                     = nr1.GetComponent<SpriteRenderer>();
        nr2Renderer                     = nr2.GetComponent<SpriteRenderer>();


        signPos                         = sign.transform.localPosition;
        arrowPos                        = arrow.transform.localPosition;
        signScale                       = sign.transform.localScale;
        nr1Pos                          = nr1.transform.localPosition;
        nr2Pos                          = nr2.transform.localPosition;

        arrowRenderer.sprite            = frames[2];
        // Digit sprites start on index 10, the sprite for a showTime of 0, so no refresh is needed
        // until the countdown differs.
        nr1Renderer.sprite              = numberGfx[10];
        nr2Renderer.sprite              = numberGfx[10];

        sprite.SetActive(false);
        sign.SetActive(false);
        arrow.SetActive(false);
        nr1.SetActive(false);
        nr2.SetActive(false);

        GenerateText();
    }


    /// <summary>
    /// Same two captions as ReviveSign but in the small font; index 1 is the MowMan "reboot" text.
    /// </summary>
    public void GenerateText()
    {
        textGfx                         = new Sprite[2];
        textWidthArray                  = new int[2];

        string tmpString                = main.gameText.GetString("revive");
        int[] tmpSize                   = gfx.GetSmallTextSize(tmpString,0,true);
        textGfx[0]                      = gfx.GetSmallTextSprite(tmpString,1,tmpSize,true);
        textWidthArray[0]               = tmpSize[0];

        tmpString                       = main.gameText.GetString("reboot");
        tmpSize                         = gfx.GetSmallTextSize(tmpString,0,true);
        textGfx[1]                      = gfx.GetSmallTextSprite(tmpString,1,tmpSize,true);
        textWidthArray[1]               = tmpSize[0];
    }

    public void Clear()
    {
        sprite.SetActive(false);
        sign.SetActive(false);
        arrow.SetActive(false);
        nr1.SetActive(false);
        nr2.SetActive(false);

        status                          = "idle";
    }

    public override void Kill()
    {
        game.DestroyGameObject(sign);
        game.DestroyGameObject(arrow);
        game.DestroyGameObject(nr1);
        game.DestroyGameObject(nr2);
        game.DestroyGameObject(sprite);

        sign                       = null;
        arrow                      = null;
        frames                     = null;
        sprite                     = null;
        textGfx                    = null;
        nr1                        = null;
        nr2                        = null;

        gfx                        = null;
        game                       = null;
        main                       = null;

        isOK                       = false;
        status                     = "killed";
    }

    public override bool FrameEvent()
    {
        if (status == "idle")
        {
            return isOK;
        }
        else if (status == "show")
        {
            DoShow();
        }
        else if (status == "fadeOut")
        {
            DoFadeOut();
        }
        return isOK;
    }

    /// <summary>
    /// Resets the fade counter whatever the current status, so a repeated call restarts the
    /// ten-frame shrink.
    /// </summary>
    public void StartFadeOut()
    {
        time = 0;
        status = "fadeOut";
    }

    public void StartSign()
    {
        // The caption itself is the sign sprite here. textWidth is cached because every Show*
        // method lays the digits out from it.
        signRenderer.sprite       = textGfx[revivePlayer.deadPlayer.character == Character.MowMan ? 1 : 0];
        textWidth                 = textWidthArray[revivePlayer.deadPlayer.character == Character.MowMan ? 1 : 0];
        sizeBoing.Start(80);

        sprite.SetActive(true);
        sign.SetActive(true);
        arrow.SetActive(true);
        nr1.SetActive(true);
        nr2.SetActive(true);


        status                           = "show";
        // Starts the bob and places the sign in its downward pose at once, before the first
        // FrameEvent.
        boing.Start(24);
        ShowDown();
    }

    private void DoScale()
    {
        sizeVal                         = (100 - sizeBoing.FrameEvent()) / 100;
        signScale.x = signScale.y       = sizeVal;
        ScaleSign();
    }

    private void ScaleSign()
    {
        sprite.transform.localScale     = signScale;
    }


    /// <summary>
    /// Each frame: refresh the digits if the second changed, take the camera position, rescale,
    /// then pick a pose. Horizontal edges win over the top: the sign pins left if the spot is
    /// within 26 units of the left view edge or beyond it, right if within 26 units of the right
    /// edge, up if more than 30 units above the view top, otherwise down.
    /// </summary>
    private void DoShow()
    {
        int tmpTime = Mathf.FloorToInt(revivePlayer.reviveTime / 60);
        if (tmpTime < 0)
        {
            tmpTime = 0;
        }
        if (tmpTime != showTime)
        {
            // there is a change
            showTime                = tmpTime;
            nr1Renderer.sprite      = numberGfx[10 + Mathf.FloorToInt(showTime / 10)];
            nr2Renderer.sprite      = numberGfx[10 + showTime % 10];
        }


        // Only the camera's x is divided by myRes; camY is used as given.
        camX                           = game.camX / myRes;
        camY                           = game.camY;

        DoScale();

        x                              = (int)revivePlayer.x;
        // The anchor point is 30 units above the revive spot.
        y                              = revivePlayer.y - 30;

        if (x < camX + 26)
        {
            ShowLeft();
        }
        else if (x > camX + camWidth - 26)
        {
            ShowRight();
        }
        else if (y < camY - 30)
        {
            ShowUp();
        }
        else
        {
            ShowDown();
        }
    }

    /// <summary>
    /// Same ten-frame shrink as ReviveSign: scale 0.9 down to 0.1, then Clear.
    /// </summary>
    private void DoFadeOut()
    {
        time++;
        if (time < 10)
        {
            sizeVal                        = (float)(1.0 - time / 10.0);
            signScale.x = signScale.y      = sizeVal;

            ScaleSign();
            return;
        }

        Clear();
    }

    /// <summary>
    /// Pinned to the left view edge with the arrow at x 5 and the caption to its right. With
    /// textWidth 30: sign at 12, nr1 at 44, nr2 at 50.
    /// </summary>
    private void ShowLeft()
    {
        if (signStatus != "left")
        {
            signStatus                = "left";
            arrowRenderer.sprite      = frames[3];
        }
        // Clamped so the sign stays between 14 units below the view top and 16 above the view
        // bottom; for example, camY 0, camHeight 180 and y 200 give 164.
        float tmpY                    = y + boingY / 10;
        if (tmpY < camY + 14)
        {
            tmpY = camY + 14;
        }
        if (tmpY > camY + camHeight - 16)
        {
            tmpY = camY + camHeight - 16;
        }
        spritePos.x                   = camX;
        spritePos.y                   = -tmpY;

        signPos.x                     = 12;
        signPos.y                     = 3;
        nr1Pos.x                      = signPos.x + textWidth + 2;
        nr1Pos.y                      = 3;
        nr2Pos.x                      = nr1Pos.x + 6;
        nr2Pos.y                      = 3;
        arrowPos.x                    = 5;
        arrowPos.y                    = 0;
        UpdatePos();
    }

    /// <summary>
    /// Mirror of ShowLeft: anchored on the right view edge, with the digits at fixed offsets -25
    /// and -19 and the caption placed textWidth to the left of them.
    /// </summary>
    private void ShowRight()
    {
        if (signStatus != "right")
        {
            signStatus                = "right";
            arrowRenderer.sprite      = frames[4];
        }
        float tmpY                    = y + boingY / 10;
        if (tmpY < camY + 14)
        {
            tmpY = camY + 14;
        }
        if (tmpY > camY + camHeight - 16)
        {
            tmpY = camY + camHeight - 16;
        }
        spritePos.x                   = camX + camWidth;
        spritePos.y                   = -tmpY;

        signPos.x                     = -27 - textWidth;
        signPos.y                     = 3;
        nr1Pos.x                      = -25;
        nr1Pos.y                      = 3;
        nr2Pos.x                       = -19;
        nr2Pos.y                       = 3;
        arrowPos.x                    = -5;
        arrowPos.y                    = 0;
        UpdatePos();
    }

    /// <summary>
    /// Centres caption and digits over the spot; with textWidth 30 the sign starts at -(44) / 2 =
    /// -22, nr1 at 10 and nr2 at 16. The arrow hangs 12 units below.
    /// </summary>
    private void ShowDown()
    {
        if (signStatus != "down")
        {
            signStatus                = "down";
            arrowRenderer.sprite      = frames[2];
        }

        boingY                        = boing.FrameEvent();
        float tmpY                    = y + boingY / 10;
        if (tmpY < camY + 14)
        {
            tmpY = camY + 14;
        }
        if (tmpY > camY + camHeight - 16)
        {
            tmpY = camY + camHeight - 16;
        }
        spritePos.x                   = x;
        spritePos.y                   = -tmpY;
        signPos.x                     = -(textWidth + 14) / 2;
        nr1Pos.x                      = signPos.x + textWidth + 2;
        nr2Pos.x                      = nr1Pos.x + 6;
        signPos.y                     = 3;
        nr1Pos.y = nr2Pos.y           = 3;
        arrowPos.x                    = 0;
        arrowPos.y                    = -12;
        UpdatePos();
    }

    private void UpdatePos()
    {
        sprite.transform.localPosition = spritePos;
        sign.transform.localPosition   = signPos;
        arrow.transform.localPosition  = arrowPos;
        nr1.transform.localPosition    = nr1Pos;
        nr2.transform.localPosition    = nr2Pos;
    }

    /// <summary>
    /// Used when the spot is above the view. Text drops to y -11 and the arrow to -4, and unlike
    /// the other poses y is not clamped to the view.
    /// </summary>
    private void ShowUp()
    {
        if (signStatus != "up")
        {
            signStatus                = "up";
            arrowRenderer.sprite      = frames[1];
        }

        float tmpY                    = y + boingY / 10;
        spritePos.x                   = x;
        spritePos.y                   = -tmpY;
        signPos.x                     = -(textWidth + 14) / 2;
        signPos.y                     = -11;
        nr1Pos.x                      = signPos.x + textWidth + 2;
        nr2Pos.x                      = nr1Pos.x + 6;
        nr1Pos.y = nr2Pos.y           = -11;
        arrowPos.x                    = 0;
        arrowPos.y                    = -4;
        UpdatePos();
    }
}

/// <summary>
/// A reusable score sprite. It stays inactive until ShowScore, reports isOK true while animating,
/// and clears itself after 111 frames.
/// </summary>
public class ScorePopup : PlayObject
{
    private Game             game;
    private Gfx              gfx;
    private GameObject       score;
    private float            x,y;
    private SpriteRenderer   renderer;
    private Vector3          scorePos;
    private Color            alphaCol;
    private int              time;
    private string           status;
    private int              diffY;
    private Boing            boing;
    private float            sizeVal,sizeWidth,sizeHeight;
    private Vector3          scale;
    /// <summary>
    /// The score string being shown. A running "1000" keeps it, so the level-end check in DoFadeUp
    /// still fires.
    /// </summary>
    private string           value;

    public ScorePopup(Main inMain)
    {
        main                          = inMain;
        game                          = main.game;
        gfx                           = main.gfx;
        boing                         = new Boing(0.2f,0.8f);

        score                         = new GameObject("Score");
        renderer                      = score.AddComponent<SpriteRenderer>();
        score.transform.localScale    = gfx.resetVector;
        renderer.sortingLayerName     = "GUI";

        score.SetActive(false);

        alphaCol                      = new Color(1.0f,1.0f,1.0f,1.0f);
        scale                         = new Vector3(1.0f,1.0f,1.0f);

        // Starts inactive; ShowScore registers it with the game on first use.
        isOK                          = false;
    }

    /// <summary>
    /// The first show reparents the sprite and registers the object with the game. A show while it
    /// is running only restarts the animation in place: position, boing, frame count and the sprite
    /// named "score" plus the value.
    /// </summary>
    public void ShowScore(string inVal,float inX,float inY)
    {
        // Every show stores the value it shows, but a "1000" still running keeps its own for the
        // level-end check, even if the sprite changes.
        if (!isOK || value != "1000")
        {
            value                         = inVal;
        }
        if (!isOK)
        {
            score.transform.parent        = gfx.levelSprite.transform;
            score.SetActive(true);
            game.ActivatePlayObject(this);
            isOK                          = true;
        }

        renderer.sprite               = gfx.GetScoreGfx("score" + inVal);

        x                             = inX;
        y                             = inY;
        boing.Start(80);
        time                          = 0;
        status                        = "fadeUp";

        UpdatePos();
        SetAlpha(1.0f);
        // Scale 0 hides the sprite until the first DoFadeUp frame sets a size.
        SetScale(0);
    }


    private void UpdatePos()
    {
        scorePos.x                    = x;
        scorePos.y                    = -y;
        score.transform.localPosition = scorePos;
    }

    /// <summary>
    /// Clamps alpha to the 0 to 1 range. ShowScore uses it for the reset, while DoFadeUp goes
    /// through gfx.SetAlpha.
    /// </summary>
    private void SetAlpha(float inVal)
    {
        if (inVal < 0)
        {
            inVal             = 0;
        }
        if (inVal > 1)
        {
            inVal             = 1;
        }
        alphaCol.a            = inVal;
        renderer.color        = alphaCol;
    }
    private void SetScale(float inVal)
    {
        scale.x               = inVal;
        scale.y               = inVal;
        score.transform.localScale = scale;
    }

    /// <summary>
    /// Only hides and deactivates; the GameObject is not destroyed.
    /// </summary>
    public override void Kill()
    {
        Clear();
    }

    public void Clear()
    {
        renderer.sprite       = null;
        score.SetActive(false);
        isOK                    = false;
    }

    /// <summary>
    /// Returns isOK, which Clear sets false once the pop-up finishes.
    /// </summary>
    public override bool FrameEvent()
    {
        if (status == "fadeUp")
        {
            DoFadeUp();
        }
        return isOK;
    }

    /// <summary>
    /// Frames 1 to 99 rise 0.2 units each (19.8 in all) with the boing scale. Frames 100 to 110
    /// shrink linearly, for example time 105 gives 0.5, reaching 0 at 110.
    /// </summary>
    private void DoFadeUp()
    {
        time++;
        if (time < 100)
        {
            y -= 0.2f;
            sizeVal = (100 - boing.FrameEvent()) / 100;
        }
        else
        {
            sizeVal = (float)(1.0 - (time - 100) / 10.0);
        }
        float tmpA = 0;
        // Alpha follows size: 1 at full size, 0 at half size or less; for example a size of 0.8
        // gives (0.8 - 0.5) * 2 = 0.6.
        if (sizeVal > 0.5f)
        {
            tmpA = Mathf.Clamp((sizeVal - 0.5f) * 2,0,1);
        }
        gfx.SetAlpha(renderer,tmpA);
        SetScale(sizeVal);
        UpdatePos();

        if (time == 110)
        {
            renderer.sprite = null;
        }
        if (time == 111)
        {
            // Only the "1000" pop-up ends the level, and only after its full fade, on frame 111.
            if (value == "1000")
            {
                game.StartLevelDone();
            }
            Clear();
        }
    }
}
