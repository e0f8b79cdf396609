/// <summary>
/// Destructable walls targeted by aiming and melee attack
/// </summary>
public class DestructableWall : Hurtable
{

    // Textures & Sprites

    private UnityEngine.Sprite[] frames;


    // private vars

    private string status;
    /// <summary>
    /// Unity object that carries the wall's single SpriteRenderer; it is created in the
    /// constructor, shown by ActivateObject and destroyed in Kill.
    /// </summary>
    protected UnityEngine.GameObject wall;
    protected UnityEngine.SpriteRenderer renderer;
    protected SpriteObject foreground;
    /// <summary>
    /// Frames left on the hit tint. DoGetHurt sets it to 3, and DoRun counts it down and restores
    /// the normal colour when it reaches 0.
    /// </summary>
    protected int hitInt = 0;
    /// <summary>
    /// Picks the sprite set, health, hit box and destruction behaviour in almost every method, so a
    /// new variant needs a case in each switch.
    /// </summary>
    protected Version version;
    /// <summary>
    /// Offset added to startFrame when a static picture is shown by UpdateFrame.
    /// </summary>
    protected int frameNr = 0;
    /// <summary>
    /// Health right after construction. CrateWall and HiddenWall use it to turn the remaining
    /// health into a damage frame.
    /// </summary>
    protected int startHealth;
    /// <summary>
    /// Base index into frames. It is 0 while the wall stands and becomes 5 for a passage that plays
    /// its breaking animation.
    /// </summary>
    protected int startFrame = 0;
    /// <summary>
    /// Enables the frame cycling in DoRun. Only the two passage versions set it, and a survivable
    /// hit clears it again.
    /// </summary>
    protected bool animate = false;
    protected int animFrame = 0;
    /// <summary>
    /// Tick counter for the animation. A new frame is shown once it passes 3, and a negative value
    /// delays the next frame.
    /// </summary>
    protected int animTime = 0;
    protected int animStopFrame;

    protected int diffX, diffY;
    /// <summary>
    /// True for the passage versions. In DoRun it separates the looping idle animation from the
    /// final breaking animation, which ends the wall.
    /// </summary>
    private readonly bool deathAnimation = false;
	private InteractionSign sign;
    /// <summary>
    /// Result that Interact and InteractOff return. It starts as true and turns false once Interact
    /// has fired a shot.
    /// </summary>
    private bool interact = true;

    // public functions

    /// <summary>
    /// Indentifies the version of the wall
    /// </summary>
    public enum Version
    {
        /// <summary>
        /// No constructor case handles this value, so it gets no frames, health or hit size.
        /// </summary>
        Undefined,
        CrateWall,
        HiddenWall,
        WindowPassage,
        WoodenPassage,
    }

    public DestructableWall(Main inMain, int inX, int inY, Version inVer)
    {
        // Must come first, because the switch below uses gfx, main, x and y.
        SetGeneralVars(inMain, inX, inY);

		neutralMeleeHitable = true;
        status = "run";
        version = inVer;
        switch (version) {
            case Version.CrateWall:
                frames = gfx.GetLevelGfx("LevelObjects/Obstacles/CrateWall");
                health = 300;
                SetHitSize(15, 15, 42, 0, true);
                break;
            case Version.HiddenWall:
                frames = gfx.GetLevelGfx("LevelObjects/Obstacles/HiddenWall");
                health = 160;
                SetHitSize(10, 20, 64, 0, true);
                // Extra sprite built from frame 4 at fixed level coordinates. Kill or
                // DestroyCompletly removes it.
                foreground = new SpriteObject(main, "hiddenAreaCover", frames[4], 3821, 319, null, "Walls", 3, 1, 1);
                break;
            case Version.WindowPassage:
                frames = gfx.GetLevelGfx("LevelObjects/Obstacles/Window_Passage");
                health = 30;
                SetHitSize(-6, 26, 48, 0, true);
                animate = true;
                deathAnimation = true;
				// Interaction indicator placed 48 units above the wall. Only the passage versions
				// create one, and DoFrameEvent, UpdateSigns and CheckSign all check for null
				// first.
				this.sign = new InteractionSign(this.main, this.x, this.y - 48);
				break;
            case Version.WoodenPassage:
                frames = gfx.GetLevelGfx("LevelObjects/Obstacles/Wooden_Passage");
                health = 30;
                SetHitSize(-6, 26, 48, 0, true);
                animate = true;
                deathAnimation = true;
				sign = new InteractionSign(main, x, y - 48);
				break;
        }
        // Taken after the switch, so the frame formulas in DoGetHurt scale to each version's own
        // maximum, for example 300 for CrateWall.
        startHealth = health;

        frameNr = 0;


        // Fill in Sprite Objects
        wall = new UnityEngine.GameObject("DestructableWall");
        renderer = wall.AddComponent<UnityEngine.SpriteRenderer>();
        renderer.sprite = frames[startFrame];
        wall.transform.parent = gfx.levelSprite.transform;
        wall.transform.localScale = gfx.resetVector;
        // Level coordinates are used with y flipped for the Unity transform, hence -y.
        wall.transform.localPosition = new UnityEngine.Vector3(x, -y);
        renderer.sortingLayerName = "Level";

        // Stays hidden and unregistered until ActivateObject runs.
        wall.SetActive(false);

        // Marks the tiles under the wall with material 3. DoGetHurt resets them to 0 once health
        // runs out.
        AffectMaterial(3);
    }

    /// <summary>
    /// Sets the material of the tiles the wall covers. CrateWall covers a grid of 2 columns by 3
    /// rows at 16-unit steps relative to its position, and HiddenWall covers four fixed locations
    /// in one column. Other versions change no tiles.
    /// </summary>
    void AffectMaterial(int inMaterial)
    {
        if (version == Version.CrateWall) {
            game.SetTileMaterialFromLoc((int)x + 16, (int)y - 48, inMaterial);
            game.SetTileMaterialFromLoc((int)x + 16, (int)y - 32, inMaterial);
            game.SetTileMaterialFromLoc((int)x + 16, (int)y - 16, inMaterial);
            game.SetTileMaterialFromLoc((int)x + 32, (int)y - 48, inMaterial);
            game.SetTileMaterialFromLoc((int)x + 32, (int)y - 32, inMaterial);
            game.SetTileMaterialFromLoc((int)x + 32, (int)y - 16, inMaterial);
        } else if (version == Version.HiddenWall) {
            game.SetTileMaterialFromLoc(3792, 352, inMaterial);
            game.SetTileMaterialFromLoc(3792, 368, inMaterial);
            game.SetTileMaterialFromLoc(3792, 384, inMaterial);
            game.SetTileMaterialFromLoc(3792, 400, inMaterial);
        }
    }

    /// <summary>
    /// Destroys the wall
    /// </summary>
    public override void Kill()
    {
        // The references are cleared only on the first call while the wall object exists, so a
        // second call skips this block. Any later use of game or gfx would hit null.
        if (wall) {
            game.DestroyGameObject(wall);
            wall = null;

            frames = null;

            main = null;
            game = null;
            gfx = null;
            status = "killed";
        }
        if (foreground != null) {
            foreground.Kill();
            foreground = null;
        }

		// The foreground and sign are released independently of the block above.
		if (sign != null) {
			sign.Kill();
			sign = null;
		}
	}

	/// <summary>
	/// Checks for the interaction indicator
	/// </summary>
	private void CheckSign()
	{
		// Each player's aim state is stored on the sign, and the action button is only called when
		// that state changes. Start and End calls therefore stay paired per player: 1 for
		// game.player and 2 for game.playerB.
		bool aimedP1 = KickAim(game.player);
		if (sign.interactOn != aimedP1) {
			sign.interactOn = aimedP1;
			if (aimedP1)
				game.actionButton.StartGeneralObject(this as IObjectInteract, 1);
			else
				game.actionButton.EndGeneralObject(1);
		}

		bool aimedP2 = KickAim(game.playerB);
		if (sign.interactOn2 != aimedP2) {
			sign.interactOn2 = aimedP2;
			if (aimedP2)
				game.actionButton.StartGeneralObject(this as IObjectInteract, 2);
			else
				game.actionButton.EndGeneralObject(2);
		}
	}

	/// <summary>
	/// Activate the wall
	/// </summary>
	public override void ActivateObject()
	{
		status = "run";
		wall.SetActive(true);
		// Every version can be hurt, but HiddenWall is not added to the move or aim lists. It
		// never gets CheckMoveObject collisions or aim checks from those lists.
		game.AddCanBeHurt(this);

		if (version != Version.HiddenWall) {
			game.AddMoveObject(this);
			game.AddAimObject(this);
		}
	}

    /// <summary>
    /// Called every frame
    /// </summary>
    public override void DoFrameEvent()
    {
        // The sign below is updated whatever the status is, but the animation, hit tint and shot
        // checks run only while the status is "run".
        if (status == "run")
            DoRun();
        if (sign != null) {
			sign.FrameEvent();
			this.CheckSign();
        }
    }

    /// <summary>
    /// Code running each frame
    /// </summary>
    protected virtual void DoRun()
    {
        // A frame advances every 4 ticks. For the passages, the idle loop shows frames 0 to 3.
        // After frame 3, animTime is set to -100, so the next cycle starts 104 ticks later.
        if (animate) {
            animTime++;
            if (animTime > 3) {
                animTime = 0;
                animFrame++;
                if (deathAnimation) {
                    if (animFrame > 3 && health > 0) {
                        animFrame = 0;
                        animTime = -100;
                    } else if (animFrame > 4 && health <= 0) {
                        animFrame = 4;
                        DestroyCompletly(1);
                        return;
                    }
                }
                renderer.sprite = frames[startFrame + animFrame];
            }
        }

        // The tint has to be cleared here. Once the status leaves "run" this code stops running,
        // which is why ShowKill resets the colour itself.
        if (hitInt > 0) {
            hitInt--;
            if (hitInt == 0)
                gfx.SetNormalColor(renderer);
        }
        if (health > 0 && status != "kill")
            CheckShot();
    }

	/// <summary>
	/// Checks if the player is aiming on the wall
	/// </summary>
	public bool KickAim(Player inPlayer)
	{
        // A player holding the remote never counts as aiming.
        return inPlayer != null && !inPlayer.holdRemote && KickAim(inPlayer.playerDir, inPlayer.locX, inPlayer.locY);
	}

	/// <summary>
	/// Checks if the player is aiming on the wall (overloaded)
	/// </summary>
	public bool KickAim(int inDir, float inX, float inY)
	{
		// Only the passages respond to kick aiming, so they alone show a sign and accept Interact.
		if (version == Version.HiddenWall || version == Version.CrateWall)
			return false;

		// Tests a point 10 units ahead of the player in the facing direction (inDir is presumably
		// ±1) against the hit box. With x = 100, hitLeft = 10, hitRight = 20 and a player at 85
		// facing right, the probe at 95 falls inside 90..120.
		if (inX + 10 * inDir >= x - hitLeft && inX + 10 * inDir <= x + hitRight && inY >= y - hitTop && inY <= y + hitBottom && status == "run")
			return true;
		return false;
	}

	/// <summary>
	/// Return whether the player is aiming on this object
	/// </summary>
	public override int GetAim(int inDir, float inX, float inY, bool inNotClose = false)
	{
		int result = base.GetAim(inDir, inX, inY, inNotClose);
		// Changes a plain aim result of 1 into 3 when the player also stands close enough to kick
		// a passage. Every other base result is returned unchanged.
		if (result == 1 && this.KickAim(inDir, inX, inY))
			return 3;
		return result;
	}

	/// <summary>
	/// Called when getting bullet hit
	/// </summary>
	protected override void DoHurtShot(int[] inHurtArray)
    {
        // The enum values above 1 are HiddenWall and the passages. Those ignore shots while off
        // screen, but CrateWall still takes them.
        if (!game.IsObjectInVisibleScreenRange(x, y, 0, 48) && (int)version > 1)
            return;

        // Slots used from the hurt array: 0 is damage, 1 is the direction, which is compared to 1
        // for the ricochet side, 2 and 3 are the hit position, and 8 is the kill source.
        killSource = inHurtArray[8];

        float forceX; float forceY;
        switch (version) {
            case Version.CrateWall:
            case Version.WoodenPassage:
                snd.PlayHitWood(x - game.GetPlayerCenterX());
                break;
            case Version.HiddenWall:
                snd.PlayHitConcrete(x - game.GetPlayerCenterX());
                game.flyingObjects.StartDebris(6, inHurtArray[2] - 12 + UnityEngine.Random.value * 24, inHurtArray[3] - 6 + UnityEngine.Random.value * 16,
                    -0.2f - UnityEngine.Random.value * 3, -3 + UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(5, inHurtArray[2] - 12 + UnityEngine.Random.value * 24, inHurtArray[3] - 6 + UnityEngine.Random.value * 16,
                    -0.2f - UnityEngine.Random.value * 3, -3 + UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(6, inHurtArray[2] - 12 + UnityEngine.Random.value * 24, inHurtArray[3] - 6 + UnityEngine.Random.value * 16,
                    -0.2f - UnityEngine.Random.value * 3, -3 + UnityEngine.Random.value * 3, 0, 0, 480);
                break;
            case Version.WindowPassage:
                snd.PlayHitGlass(x - game.GetPlayerCenterX());
                for (int a = 0; a < 3; a++)
                    game.flyingObjects.StartDebris(18, inHurtArray[2] - 12 + UnityEngine.Random.value * 24, inHurtArray[3] - 6 + UnityEngine.Random.value * 16,
                        -0.2f - UnityEngine.Random.value * 3, -3 + UnityEngine.Random.value * 3, 0, 0, 480);
                break;
        }

        forceX = 4;
        forceY = -3 - UnityEngine.Random.value * 1;
        // Random.value lies in [0,1], so a ricochet occurs on roughly 20% of hits and a puff of
        // smoke on the rest.
        if (UnityEngine.Random.value * 100 > 80)
        {
            if (inHurtArray[1] == 1)
                game.effects.AddEffect("ricochet", 6, (float)inHurtArray[2], (float)inHurtArray[3], forceX, forceY, 1);
            else
                game.effects.AddEffect("ricochet", 6, (float)inHurtArray[2], (float)inHurtArray[3], -forceX, forceY, 1);
            snd.PlayRicochet(inHurtArray[2] - game.GetPlayerCenterX());
        }
        else
            game.effects.AddEffect("smoke2", 4, -8 + inHurtArray[2], -10 + inHurtArray[3], -1, 0, 1);
        game.effects.AddEffect("hitconcrete", 4, (float)inHurtArray[2], (float)inHurtArray[3], 0, 0, 1);

        // Index 1 serves as the direction, and it also sets which way CrateWall debris flies.
        DoGetHurt("bullet", inHurtArray[0], inHurtArray[1]);
    }

	/// <summary>
	/// Called when getting melee hit
	/// </summary>
    protected override bool DoHurtMelee(Hurt.Melee inHurt, int inDir)
    {
        // A melee hit without a player is not handled, and returning false reports that to the
        // caller.
        if (inHurt.player == null)
            return false;
        DoGetHurt(inHurt.type, inHurt.player.GetMeleeHitEnemy(), 0);

        snd.PlayKick();
        return true;
    }

    /// <summary>
    /// Checks if the wall can be hurt such as shot or kicked. False if the wall already is completly destroyed.
    /// </summary>
    public override bool CheckIfHurtable()
    {
        // The "kill" status covers both destruction paths. A passage playing its breaking
        // animation still reports "run" but has health 0 or less, so the health check rejects it.
        if (status != "run" || health <= 0)
            return false;
        return true;
    }

    /// <summary>
    /// Does a standard hurt checking
    /// </summary>
    protected override bool CheckHurtStandard(Hurt.Standard inHurt)
    {
        if (inHurt.type == "kick") {
            // A kick counts inside the hit box widened by 20 units on each side and shifted by
            // xOffset and yOffset. It deals a flat 30 damage with direction 0.
            if (inHurt.x < x - xOffset - (hitLeft + 20) || inHurt.x > x - xOffset + (hitRight + 20) || inHurt.y < y - yOffset - (hitTop + 20) || inHurt.y > y - yOffset + (hitBottom + 20))
                return false;
            DoGetHurt("kick", 30);

            snd.PlayKick();
            return true;
        }
        return base.CheckHurtStandard(inHurt);
    }


    /// <summary>
    /// Hurts the Wall with its type and strength
    /// </summary>
    protected override bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
    {
        // Hits after destruction are ignored. A passage in its breaking animation still gets past
        // this check, but its health is already 0 or below.
        if (status == "kill")
            return false;
        health -= inVal;
        // A lethal hit returns early, so the hit tint and the per-version damage frames below are
        // skipped.
        if (health <= 0) { // Kill itself
            game.BounceCam(2, 8);
            // Releases the tiles claimed in the constructor.
            AffectMaterial(0);
            switch (version)
            {
                case Version.CrateWall:
                    frameNr = 8;
                    UpdateFrame();
                    ShowKill(inDir);
                    break;
                case Version.HiddenWall:
                    DestroyCompletly(inDir);
                    break;
                case Version.WindowPassage:
                case Version.WoodenPassage:
                    // Only the passages reach this point. Setting startFrame to 5 makes DoRun play
                    // the breaking frames 5 to 9, and DestroyCompletly runs at the end of them.
                    // animate is set again because an earlier non-lethal hit may have cleared it.
                    game.flyingObjects.StartDebrisExplosion(version == Version.WoodenPassage ? 2 : 10, x, x + 16, y - 48, y, 5, 1, true, 1.2f, 0.4f);
                    frameNr = 5;
                    animate = true;
                    animTime = 0;
                    startFrame = 5;
                    animFrame = 0;
                    break;
            }
            return true;
        } else {
            if (version != Version.HiddenWall) {
                gfx.SetHitColor(renderer);
                hitInt = 3;
            }
        }

        switch (version) {
            case Version.CrateWall:
                // One piece of debris per 4 points of damage, so a 30-damage kick throws 7 pieces.
                for (int i = 0; i < inVal / 4; i++)
                    game.flyingObjects.StartDebris(7, x + inDir * 12, y - 6 - UnityEngine.Random.value * 14,
                        3 + UnityEngine.Random.value * 2 * inDir, -2 + UnityEngine.Random.value * 2, 0, 0, 480);
                // Maps the remaining health onto frames 1 to 8. At 300 health this gives frame 1,
                // and at 150 of 300 it gives 8 - 3.5 = 4.5, which truncates to 4.
                frameNr = (int)(8 - (float)health / (float)startHealth * 7);
                break;
            case Version.HiddenWall:
                int thisFrameNr = frameNr;
                // Maps health onto frames 0 to 4. For a start of 160, health 100 gives 4 - 2.5 =
                // 1.5, so frame 1, and health 40 gives frame 3. Frame 4 would need health 0, which
                // the lethal branch handles first.
                frameNr = (int)(4 - (float)health / (float)startHealth * 4);
                // Debris is spawned only when the frame number grows. If one hit jumps several
                // stages, only the positions of the stage it lands on are used.
                if (frameNr > thisFrameNr) {
                    UnityEngine.Vector2Int[] breakPos = null;
                    switch (frameNr) {
                        case 1:
                            breakPos = new UnityEngine.Vector2Int[]
                            {
                                new UnityEngine.Vector2Int{x = 4, y = -4 },
                                new UnityEngine.Vector2Int{x = -5, y = -46},
                                new UnityEngine.Vector2Int{x = 4, y = -56},
                                new UnityEngine.Vector2Int{x = 23, y = -46},
                            };
                            break;
                        case 2:
                            breakPos = new UnityEngine.Vector2Int[]
                            {
                                new UnityEngine.Vector2Int{x = -14, y = -22},
                                new UnityEngine.Vector2Int{x = -4, y = -21},
                                new UnityEngine.Vector2Int{x = -5, y = -55},
                            };
                            break;
                        case 3:
                            breakPos = new UnityEngine.Vector2Int[]
                            {
                                new UnityEngine.Vector2Int{x = 12, y = -21},
                                new UnityEngine.Vector2Int{x = 14, y = -56}
                            };
                            break;
                    }
                    if (breakPos != null) {
                        // This local array hides the wall's frames field. It holds three 4-frame
                        // effect animations, and Random.Range(0, 3) picks index 0, 1 or 2 for each
                        // piece.
                        var frames = new UnityEngine.Sprite[][]
                        {
                            gfx.GetEffectFrames(new int[]{ 574, 575, 576, 577 }),
                            gfx.GetEffectFrames(new int[]{ 578, 579, 580, 581 }),
                            gfx.GetEffectFrames(new int[]{ 582, 583, 584, 585 }),
                        };

                        for (int a = 0; a < breakPos.Length; a++) {
                            game.flyingObjects.StartLargeDebris(frames[UnityEngine.Random.Range(0, 3)], x + breakPos[a].x, y + breakPos[a].y, -UnityEngine.Random.Range(1f, 2), UnityEngine.Random.Range(-2f, -1f), -1, 2, 6, 2, 0.3f).
                                SetAnimation(5, true, true).SetLayer("Walls").SetSortingOrder(UnityEngine.Random.Range(3, 60));
                        }
                    }
                }
                break;
            case Version.WindowPassage:
            case Version.WoodenPassage:
                // Any survivable hit freezes a passage on frame 4 and stops its idle loop.
                if (health > 0) {
                    frameNr = 4;
                    animate = false;
                }
                break;
        }

        UpdateFrame();
        return true;
    }

    /// <summary>
    /// Updates the frame picture
    /// </summary>
    protected void UpdateFrame()
    {
        // The index is startFrame plus frameNr, so the sprite set must contain that many frames
        // for the version.
        renderer.sprite = frames[startFrame + frameNr];
    }

    /// <summary>
    /// Destroys the wall completly
    /// </summary>
    protected void DestroyCompletly(int inDir)
    {
        // Unlike ShowKill, this hides the sprite entirely instead of leaving a broken picture.
        renderer.enabled = false;
        keepInactive = false;
        RemoveRun();
        // With this status, DoGetHurt ignores further hits and DoRun no longer runs.
        status = "kill";

        if (version == Version.HiddenWall) {
            game.flyingObjects.StartDebrisExplosion(4, x - 16, x + 16, y - 48, y, 12, 1, false, 1, 1);
            game.flyingObjects.StartDebrisExplosion(1, x - 16, x + 16, y - 48, y, 2, 1, true, 1, 1);
            game.flyingObjects.StartDebrisExplosion(4, x - 16, x + 16, y - 48, y, 6, -1, true, 1, 1);
        }

        // Removes the separate HiddenWall sprite together with the wall.
        if (foreground != null) {
            foreground.Kill();
            foreground = null;
        }
    }

    /// <summary>
    /// Shows the killed sprite and effects
    /// </summary>
    protected void ShowKill(int inDir)
    {
        // CrateWall stays visible as frame 8, its broken picture.
        renderer.sprite = frames[startFrame + 8];

        if (version == Version.CrateWall) {
            // Four rounds of six debris pieces each, plus the one below, make 25 pieces. Most fly
            // in the hit direction and a few fly back against it.
            for (int i = 0; i < 4; i++) {
                game.flyingObjects.StartDebris(9, x - 4 + UnityEngine.Random.value * 8, y - 8 - UnityEngine.Random.value * 16, UnityEngine.Random.Range(1.5f, 3f) * inDir, -1 + UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(7, x - 4 + UnityEngine.Random.value * 8, y - 8 - UnityEngine.Random.value * 16, UnityEngine.Random.Range(1.5f, 3f) * inDir, -1 - UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(9, x - 4 + UnityEngine.Random.value * 8, y - 8 - UnityEngine.Random.value * 16, UnityEngine.Random.Range(1.5f, 3f) * inDir, -1 - UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(7, x - 4 + UnityEngine.Random.value * 8, y - 8 - UnityEngine.Random.value * 16, -UnityEngine.Random.Range(0.5f, 2f) * inDir, -1 + UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(10, x - 4 + UnityEngine.Random.value * 8, y - 8 - UnityEngine.Random.value * 16, UnityEngine.Random.Range(1.5f, 3f) * inDir, -1 - UnityEngine.Random.value * 3, 0, 0, 480);
                game.flyingObjects.StartDebris(10, x - 4 + UnityEngine.Random.value * 8, y - 8 - UnityEngine.Random.value * 16, -UnityEngine.Random.Range(0.5f, 2f) * inDir, -1 + UnityEngine.Random.value * 3, 0, 0, 480);
            }
            game.flyingObjects.StartDebris(9, x - 16, y - 8 - UnityEngine.Random.value * 16, inDir * 3, -4, 0, 0, 480);

            game.effects.AddEffect("smoke1", 4, x + 2, y - 16, 1, -0.5f, 1, null, "Effects", -1);
            game.effects.AddEffect("smoke1", 4, x + 2, y - 16, -1, -0.5f, 1, null, "Effects", -1);

            game.flyingObjects.StartDebrisExplosion(5, x - 16, x + 16, y - 32, y, 16, 0, true, 1, 1);
        }
        game.effects.AddEffect("smoke1", 4, x, y - 16, 0, -0.5f, 1, null, "Effects", -1);
        keepInactive = false;
        RemoveRun();
        status = "kill";
        // Needed because DoRun stops once the status is "kill", so the hitInt countdown can no
        // longer clear an active hit tint.
        gfx.SetNormalColor(renderer);
    }

    /// <summary>
    /// Inactive the wall for the level checkpoints
    /// </summary>
    public override void InactivateObject()
    {
        wall.SetActive(false);

        // The kill paths have already unregistered the wall, so only a running wall is removed
        // here.
        if (status == "run")
            RemoveRun();
    }

    /// <summary>
    /// Special method when a player collides with the wall
    /// </summary>
    public override void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
    {
        // This test passes at health 0, so a wall at exactly 0 health still blocks here.
        if (health < 0)
            return;
        // A player position inside the box is pushed out to the nearer side, judged by the
        // player's current locX against the box centre. With x = 100, hitLeft = 10 and hitRight =
        // 20, the centre is 105, so a player at 104 is placed at 90 and a player at 106 at 120.
        if (inX > x - hitLeft && inX < x + hitRight && inY >= y - hitTop && inY <= y + hitBottom) {
            if (inPlayer.locX <= x + (-hitLeft + hitRight) / 2)
                inPlayer.MovePlayer(x - hitLeft, inY, 0, 0, null);
            else
                inPlayer.MovePlayer(x + hitRight, inY);
        }
    }

    /// <summary>
    /// Removes all the checking for until the next activation
    /// </summary>
    protected virtual void RemoveRun()
    {
        // These three calls reverse the registrations made in ActivateObject. HiddenWall was only
        // added to the hurt list, so it is just missing from the other two.
        game.RemoveMoveObject(this);
        game.RemoveCanBeHurt(this);
        game.RemoveAimObject(this);
    }


    public override void UpdateSigns()
    {
        // Only the passage versions have a sign to refresh.
        if (sign != null) {
            sign.UpdateSignSprite();
        }
    }

	/// <summary>
	/// Gets called for interaction, e.g. with the remote, and returns the hold-status
	/// </summary>
	public override bool Interact(int inPlayerNr)
	{
		Player inPlayer = main.game.GetPlayerFromNr(inPlayerNr);
        // A shot fires only for a running wall, a player in "play" and a passing KickAim test. The
        // flag then stays false, because nothing in this class sets it back.
        if (status == "run" && inPlayer != null &&
            inPlayer.gameStatus == "play" && this.KickAim(inPlayer)) {
			main.game.shoot.GoShoot(inPlayer);
			interact = false;
		}
		return interact;
	}

	/// <summary>
	/// Ends the interaction, e.g. after releasing an button
	/// </summary>
	public override bool InteractOff()
	{
		// Returns the same flag as Interact without changing it.
		return interact;
	}
}
