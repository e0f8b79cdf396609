/*
 * Runs a pooled collectible item: weapons, throwables, score coins, medkits and continues. Start
 * reconfigures a reused instance for a version and chooses its opening state; DoFrameEvent then
 * animates it and drives a string state machine through throw, throwLoot, throwEmpty,
 * waitplayerleave and checkpickup, where nearby living players either collect it at once or are
 * offered it through the action button. Collection, falling away or inactivation ends in
 * ReturnPickup, which hands the instance back to gfx; inactivation first records its parameters in
 * a PickupInactive so it can be respawned later.
 */
using UnityEngine;

public class Pickup : GeneralObject
{
    /// <summary>
    /// Small bobbing offset, divided by 10 and added to the drawn y each frame.
    /// </summary>
    private Boing boing = new Boing(0.005f, 1f);
    /// <summary>
    /// True while the instance is not registered as active with the game; Start registers it and
    /// clears the flag, and a frame that finds isOK false sets it again.
    /// </summary>
    private bool isIdle = true;
	private Sprite[] gfxArray;
    /// <summary>
    /// Drives the pop-in scale; its value is read as a percentage taken off full size.
    /// </summary>
    Boing sizeBoing = new Boing(0.15f, 0.7f);
	float speedX;
	float speedY;
    GameObject pickup;
    SpriteRenderer renderer;
    int animNr;
    int animMax;
    int animTime;
    int animFrameTime;
    Vector3 pickupScale;
    Vector3 pickupPos;
    string status;
    public int throwDelay;
    float sizeVal;
    PickupSign pickupSign;
    bool signOn;
    bool playerClose;
    int score;
    string pickupStatus;
    int direction;
    public string version;
    int ammo;
    /// <summary>
    /// Pixels the sprite is lifted above y when drawn; it also places the ammo sign.
    /// </summary>
    int pickupHeight;

	Rect moveRect;
	/// <summary>
	/// Horizontal reach and downward reach that IsNotClose uses to decide whether a player touches
	/// the item.
	/// </summary>
	int sizeX;
	int sizeY;

	Easing moveEase;
	bool move;



    public Pickup(Main inMain)
    {
        SetGeneralVars(inMain, 0, 0);

        SetMargins(120, 120);

        animFrameTime = 10;
        animNr = 0;
        animTime = animFrameTime;
        
        pickup = new GameObject();
        pickup.name = "Pickup";
        renderer = pickup.AddComponent<SpriteRenderer>();
		renderer.sortingLayerName = "Enemies2";
		renderer.sortingOrder = 200;
        pickup.SetActive(false);

		pickupSign = new PickupSign(main);

		keepInactive = false;
    }

	public void Clear()
	{
		isIdle = true;
		version = null;

		SetPos(-1000f, -1000f);
		pickup.SetActive(false);
		renderer.sprite = null;

		if(signOn) {
			pickupSign.InactivateObject();
			signOn = false;
		}
	}

    public override void Kill()
    {
    	ReturnPickup();
    }

	public void ReturnPickup()
    {
        // Makes returning happen once per use, since Kill, InactivateObject, collection and
        // falling away can all reach here.
        if(status == "killed") {
            return;
        }
        gfx.ReturnPickup(this);
        status = "killed";
		isOK = false;
    }

    public void Start(string inVer, float inX, float inY, int inScore = 0, string inStatus = "", int inAmmo = 0, int inDir = 1, float inThrowPart = 1f)
    {
		game = main.game;
		x = inX;
		y = inY;
        pickupStatus = inStatus;
		isOK = true;
        
        playerClose = false;
        signOn = false;

        // Difficulty 3 drops every medkit at spawn and difficulty 2 downgrades full medkits to
        // mini ones.
        if(main.gameData.Difficulty == 3) {
        	if(inVer == "medkitfull" || inVer == "medkitmini") {
				Clear();
        		ReturnPickup();
	        	return;
	        }
        } else if(main.gameData.Difficulty == 2) {
        	if(inVer == "medkitfull") {
	        	inVer = "medkitmini";
	        }
        }



        // version

        score = inScore;
        direction = inDir;
        version = inVer;
        ammo = inAmmo;
        if(ammo > 999) {
        	ammo = 999;
        }
        
        pickupHeight = 14;

        sizeX = 30;
        sizeY = 40;
        // Each version chooses its frames and may raise pickupHeight from the default 14; medkits
        // also narrow the reach to 20 by 30.
        switch(inVer) {
		    case "maingun":
		    	gfxArray = gfx.GetLevelGfx ("Pickups/uzi");
		    	Debug.LogError("Error instance of dropped maingun detected");
		    	break;
            case "boomerang":
            case "knife":
            case "tomahawk":
				gfxArray = gfx.GetLevelGfxFrames("Pickups/" + inVer, new int[] { 0,1,2,3,4,5,6,7 });
                pickupHeight = 20;
                break;
            case "molotov":
                gfxArray = gfx.GetLevelGfxFrames("Pickups/molotov", new int[] { 0,1,2,3,4,5,6,7 });
                pickupHeight = 22;
                break;
            case "howitzer":
            case "grenade":
            case "shuriken":
            case "sentrygun":
            case "c4":
            case "cluster":
				gfxArray = gfx.GetLevelGfxFrames("Pickups/" + inVer, new int[] { 0,1,2,3,4,5,6,7 });
				if(version == "howitzer") {
					pickupHeight = 20;
				}
                break;
            case "score":
				gfxArray = gfx.GetGameGfx("Score" + score);
                if(score == 4) {
                	pickupHeight = 20;
                } 
                break;
            case "medkitfull":
                gfxArray = gfx.GetGameGfx("MedkitFull");
                sizeX = 20;
        		sizeY = 30;
                break;
            case "medkitmini":
                gfxArray = gfx.GetGameGfx("MedkitMini");
                sizeX = 20;
        		sizeY = 30;
                break;
            case "stash":
            case "continue":
            	gfxArray = gfx.GetGameGfx ("Continue");
				pickupHeight = 10;
                // A numbered stash (ammo 1 or more) whose slot is already marked taken in saved
                // progress is not spawned; slot n is stored at index n - 1.
                if(ammo > 0 && main.gameData.progressData.stashTaken[ammo-1]) {
                	Clear();
                	ReturnPickup();
                	return;
                }
                if(inVer == "stash") {
                	// A stash becomes a continue and keeps its own number as ammo; version is
                	// set back to continue after the switch.
                	inVer = "continue";
                }
                break;
		    default:
		    	if(inVer == null) {
		    		Debug.LogError ("Error instance of null pickup detected");
		    	} else {
			        gfxArray = gfx.GetLevelGfxFrames("Pickups/" + inVer, new int[] { 0,1,2,3,4,5,6,7 });
			    }
                break;
        }

        // Melee weapons are lifted 20 whatever the case above chose.
        if(game.gameValues.GetWeaponIsMelee(inVer)) {
        	pickupHeight = 20;
        }

        animMax = gfxArray.Length;
        if(inVer == "continue") {
        	animMax -= 2;
        	version = inVer;
        }
        animNr = 0;

        boing.Start(24f);
        sizeBoing.Start(80f);

        renderer.sprite = gfxArray[0];
        pickup.transform.parent = gfx.levelSprite.transform;
        pickup.transform.localScale = gfx.resetVector;
        pickup.transform.localPosition = new Vector3((float)x, -(float)y);
        pickupPos = pickup.transform.localPosition;

        pickupScale = new Vector3(1f,1f,1f);

        // The ammo sign only shows for non-melee weapons and throwables.
        if(game.IsWeapon(version) || game.IsThrow(version)) {
        	if(!game.gameValues.GetWeaponIsMelee(version)) {
		        pickupSign.Start(ammo, 0);
		        signOn = true;
			}
        }

		if (isIdle)
        {
            isIdle = false;
            game.ActivateObject(this);
        }

        pickup.SetActive(true);

        status = "checkpickup";
        // While the closest player is within 10 px horizontally the item waits in waitplayerleave
        // at zero scale, which SetScale also makes fully transparent, with its sign hidden.
        if(Mathf.Abs(game.GetClosestPlayer(x, y).locX - x) < 11) {
	        status = "waitplayerleave";
	        SetScale(0f);
	        if(signOn) {
	        	pickupSign.HideSign ();
	        }
        }

        // Throw states override the waiting state; a normal throw also starts at zero scale, which
        // sizeBoing then drives each frame.
        if(pickupStatus == "throw") {
            SetThrow(inThrowPart);
            pickupStatus = "";
            SetScale(0f);
            return;
        } else if(pickupStatus == "throwLoot") {
            SetThrowLoot(inThrowPart);
            pickupStatus = "";
            return;
        } else if(pickupStatus == "throwEmpty") {
            SetThrow(1f);
            status = "throwEmpty";
            return;
        }

        speedY = 0f;
        // Default still uses the throw state with zero vertical speed, so it falls until ground,
        // once no player is within 10 px.
        if(status != "waitplayerleave") {
            status = "throw";
        }
    }

    public override void ActivateObject()
    {
        pickup.SetActive(true);
        if(game.IsWeapon(version)) {
	        pickupSign.Start(ammo, 0);
   			signOn = true;
   		}
    }

    public override void InactivateObject()
    {
        // Unless it is falling away empty, an inactivated item leaves a PickupInactive holding its
        // version, position, score, status, ammo and direction, then returns itself; pickupStatus
        // is already empty after a throw handled in Start.
        if(status != "throwEmpty") {
	        gfx.GetPickupInactive(version, x, y, score, pickupStatus, ammo, direction);
	    }
    	ReturnPickup();
    }

    public override void DoFrameEvent()
    {
        if(!isOK) {
            isIdle = true;
            return;
        }

		// An easing started by MoveItem overrides x until it is done, then is dropped so that
		// MoveItem creates a new one next time.
		if(move) {
			x = moveEase.FrameEvent();
			SetPosX(x);
			if(moveEase.IsDone()) {
				move = false;
				moveEase = null;
			}
		}

		// The waiting item skips animation and scaling, so it stays invisible.
		if(status == "waitplayerleave") {
			DoWaitPlayerLeave();
			return;
		}

		// animTime counts down from 10, so each frame shows for 10 calls before the loop wraps at
		// animMax.
		animTime--;
		if(animTime == 0) {
			animNr++;
			if(animNr >= animMax) {
				animNr = 0;
			}
			animTime = animFrameTime;
			renderer.sprite = gfxArray[animNr];
		}

        // A sizeBoing value of 0 gives full scale; 30 gives 0.7.
        sizeVal = ((100f - sizeBoing.FrameEvent())/100f);
        SetScale(sizeVal);

		float boingVal = boing.FrameEvent()/10f;
        SetPos(x, y + boingVal);

        if(signOn) {
            // The sign sits pickupHeight/2 + 2 above the drawn top: with height 14 it is at y +
            // bob - 23.
            pickupSign.SetPos(x, -pickupPos.y - (int)(pickupHeight/2 + 2));
        }

		if(status == "throw") {
            DoThrow();
		} else if(status == "throwLoot") {
            DoThrowLoot();
        } else if(status == "throwEmpty") {
            DoThrowEmpty();
    	} else if(status == "checkpickup") {
    		DoCollider();

    		// Reset each frame; GetPickupClosestPlayer sets it again while someone stands in
    		// reach, and the sign reacts to it.
    		playerClose = false;

    		if(game.playerOnA) {
		    	if(game.player.health > 0) {
    				CheckPickup(game.player);
    			}
    		}
    		if(game.playerOnB) {
		    	if(game.playerB.health > 0) {
    				CheckPickup(game.playerB);
    			}
    		}

			if(signOn) {
				pickupSign.DoSign (playerClose);
			}
    	}

        // CheckPickup may have returned the item this frame, so the idle flag is set here too.
        if(!isOK) {
            isIdle = true;
        }
    }

    private void DoThrow()
    {
        if(throwDelay > 0) {
            throwDelay--;
            return;
        }

		float checkX = x;

        x += speedX;
        // A horizontal step into a wall is undone but speedX is kept, so the item keeps falling
        // beside the wall.
        if(game.IsLocWall(x, y)) {
            x = checkX;
        }

        y += speedY;

        // Landing is only checked while falling; ground snaps y down to a multiple of 16 (37.5
        // becomes 32), and a moving object's rect stops horizontal motion and leaves settling to
        // DoCollider.
        if(speedY >= 0f) {
            if(game.IsLocGround((int)x, (int)y)) {
                speedY = 0f;
                y = ((int)(y/16f))*16;
                status = "checkpickup";
                return;
            }

			moveRect = game.GetMoveObjectRect(x, y);
			if(moveRect != game.nullRect) {
				speedX = 0f;
				status = "checkpickup";
				return;
			}
        }

		speedY += 0.4f;
    }

    private void DoThrowEmpty()
    {
		// Falls with no collisions until speedY reaches 10, which takes 33 frames from a throw of
		// -3, then returns to the pool.
		if(speedY < 10f) {
			speedY += 0.4f;
			x += speedX;
			y += speedY;
			return;
		}
		ReturnPickup ();
    }

    private void DoThrowLoot()
    {
        if(throwDelay > 0) {
            throwDelay--;
            return;
        }

		float checkX = x;

        x += speedX;
        if(game.IsLocWall(x, y)) {
            x = checkX;
        }

        y += speedY;

        if(speedY >= 0f) {
            if(game.IsLocGround((int)x, (int)y)) {
                speedX = 0f;
                y = ((int)(y/16f))*16;
                status = "checkpickup";
                return;
            }

			moveRect = game.GetMoveObjectRect(x, y);
			if(moveRect != game.nullRect) {
				speedX = 0f;
				status = "checkpickup";
				return;
			}
        }

		// Loot falls with half the gravity of a normal throw, so from -3 it rises for 15 frames
		// instead of 8, and it stops horizontally on ground.
		speedY += 0.2f;
    }

    private void DoWaitPlayerLeave()
    {
		// Then it falls as a default spawn does, until ground.
		if(Mathf.Abs(game.GetClosestPlayer(x, y).locX - x) > 10) {
	        status = "throw";
		}
	}

	public void SetThrow(float inThrowPart = 1f)
	{
		// Direction times 2.3, scaled by the throw part: direction -1 with part 0.5 gives -1.15.
		speedX = ((float)direction)*2.3f*inThrowPart;
        speedY = -3f;
        status = "throw";
    }

	public void SetThrowLoot(float inThrowPart = 1f)
	{
		speedX = ((float)direction)*2.3f*inThrowPart;
        speedY = -3f;
        status = "throwLoot";
    }

    /// <summary>
    /// Score 1 plays bronze, 2 plays silver, 3 and 4 play gold; score 5 shows the stash message and
    /// award instead.
    /// </summary>
    private void PickupScore(int inPlayerNr)
    {
        game.ScoreFromPickup(inPlayerNr, score, x, y - 40f);

        if(score == 1) {
            snd.PlayPickup ("bronze");
        } else if(score == 2) {
            snd.PlayPickup ("silver");
        } else if(score == 3) {
            snd.PlayPickup ("gold");
        } if(score == 4) {
            snd.PlayPickup ("gold");
        } else if(score == 5) {
            game.showMessage.Show("StashCollected", 0);
            game.hud.ShowAward("stash", true);
        }
    }

    private void PickupHealth(Player inPlayer)
    {
        inPlayer.SetFullHealth(true);
        snd.PlaySoundfx("Medkitfull", 0);
    }
    
    private void PickupHealthMini(Player inPlayer)
    {
        inPlayer.AddHealth(1, true);
        snd.PlaySoundfx("Medkitmini", 0);
    }
    
    private void PickupContinue(Player inPlayer)
    {
        if(ammo > 0) {
            game.stashTaken[ammo - 1] = true;
        }
        
        game.stashOpen.Show(x, y, gfxArray);

        snd.PlayPickup ("gold");

        game.AddContinue();
        inPlayer.ShowPickupContinue();
        game.showMessage.Show("ContinueCollected", (int)(snd.PlayerTalkTimeLeft()*60));
    }

    private void PickupWeapon(Player inPlayer)
    {
        int weaponId = game.gameValues.GetWeaponId(version);

        // Same weapon as held, with ammo left: a non-katanamono melee weapon already at full ammo
        // is only offered through the action button; otherwise its ammo merges into this pickup
        // (30 + 50 = 80, capped at 999) and DoPickup swaps it in.
        if(weaponId == inPlayer.weaponId && inPlayer.weaponAmmo > 0 && game.okMove) {
			if(game.gameValues.GetWeaponIsMelee(version) && version != "katanamono" && inPlayer.weaponAmmo >= main.gameValues.GetWeaponAmmo(version)) {
				GetPickupClosestPlayer();
			} else {
				ammo = Mathf.Clamp(ammo + inPlayer.weaponAmmo, 0, 999);
				if(game.gameValues.GetWeaponIsMelee(version)) {
					game.ShowScorePopup("Melee", x, y - 40f);
				} else {
					game.ShowScorePopup("Ammo", x, y - 40f);
				}
				DoPickup(inPlayer);
            }
    	} else if(weaponId == inPlayer.swapWeaponId && game.okMove) {
			if(game.gameValues.GetWeaponIsMelee(version) && version != "katanamono" && inPlayer.swapWeaponAmmo >= main.gameValues.GetWeaponAmmo(version)) {
				GetPickupClosestPlayer();
			} else {
				ammo = Mathf.Min(ammo + inPlayer.swapWeaponAmmo, main.gameValues.GetWeaponAmmo(version));
				inPlayer.swapWeaponAmmo = ammo;
				if(game.gameValues.GetWeaponIsMelee(version)) {
					game.ShowScorePopup("Melee", x, y - 40f);
				} else {
					game.ShowScorePopup("Ammo", x, y - 40f);
				}
	            inPlayer.ShowPickup();
	            snd.PlayClaimGun(game.gameValues.GetWeaponId(version), "");
	        	ReturnPickup();
            }
    	} else {
    		// Any other weapon, or a frame where game.okMove is false, is only offered through the
    		// action button.
    		GetPickupClosestPlayer();
    	}
    }

    private void PickupThrow(Player inPlayer)
    {
        if(game.GetThrowId(version) == inPlayer.throwId && game.okMove) {
            ammo = Mathf.Clamp(ammo + inPlayer.throwAmmo, 0, 999);
            game.ShowScorePopup("Ammo", x, y - 40f);
            DoPickup(inPlayer);
        } else {
    		GetPickupClosestPlayer();
    	}
    }

    private void GetPickupClosestPlayer()
    {
        // Each active, in-play player within reach is registered with the action button as player
        // 1 or 2.
        if(game.playerOnA && !IsNotClose(game.player) && game.player.InPlay(false, true)) {
            game.actionButton.GetPickup(this, 1);
        }
        if(game.playerOnB && !IsNotClose(game.playerB) && game.playerB.InPlay(false, true)) {
            game.actionButton.GetPickup(this, 2);
        }
        playerClose = true;
    }

	/// <summary>
	/// Returns true when the player is out of reach. With y growing downward, locY - y must lie
	/// from -20 (or -40 for score items) up to sizeY, so with the default sizes a player 25 px
	/// across and 10 px above is in reach.
	/// </summary>
	public bool IsNotClose(Player inPlayer)
	{
		if(inPlayer == null) {
			return true;
		}
        if(Mathf.Abs(inPlayer.locX - x) > sizeX) {
			return true;
		}
		if(version == "score") {
		    if(inPlayer.locY - y < -40) {
				return true;
		    }
		} else {
		    if(inPlayer.locY - y < -20) {
				return true;
		    }
		}
	    if(inPlayer.locY - y > sizeY) {
			return true;
		}
		return false;
	}

    private void CheckPickup(Player inPlayer)
    {
		if(IsNotClose(inPlayer)) {
			return;
		}

        if(version == "score") {
        	PickupScore(inPlayer.playerNr);
        } else if(version == "medkitfull") {
            // A medkit stays on the ground for a player already at starting health.
            if(inPlayer.health == inPlayer.startHealth) {
                return;
            }
			PickupHealth(inPlayer);
        } else if(version == "medkitmini") {
            if(inPlayer.health == inPlayer.startHealth) {
                return;
            }
			PickupHealthMini(inPlayer);
        } else if(version == "continue") {
            PickupContinue(inPlayer);
        } else if(game.IsWeapon(version)) {
            if(inPlayer.InPlay(false, true)) {
            	PickupWeapon(inPlayer);
            }
            return;
        } else if(game.IsThrow(version)) {
            if(inPlayer.InPlay(false, true)) {
            	PickupThrow(inPlayer);
            }
            return;
        }
        // Every other branch, unmatched versions included, clears the item and returns it.
        Clear();
        ReturnPickup();
    }

    /// <summary>
    /// Rechecks reach first, so a call for a player out of reach does nothing; the held weapon or
    /// throwable is dropped at the item's position before the new one is set with this item's ammo.
    /// </summary>
    public void DoPickup(Player inPlayer)
    {
		if(IsNotClose(inPlayer)) {
			return;
		}

        if(game.IsWeapon(version)) {
            game.DropCurrentWeaponForNew(inPlayer, version, x, y);
            game.SetWeapon(inPlayer, version, ammo, true);
            snd.PlayClaimGun(game.gameValues.GetWeaponId(version), "");
            ReturnPickup();
        } else if(game.IsThrow(version)) {
            game.DropCurrentThrowForNew(inPlayer, version, x, y);
            game.SetThrowable(inPlayer, version, ammo, true, 0);
            snd.PlayClaimThrowable(game.GetThrowId(version));
            ReturnPickup();
        }
    }

    /// <summary>
    /// Keeps a resting item under gravity. A moving object's rect 4 px below pushes it past the
    /// nearer side edge when that edge is closer than the top or bottom, or else eases y onto the
    /// rect's top: x 104 on a rect from 100 to 132 is 4 from the left edge, so with the top 10 away
    /// it eases toward 99.
    /// </summary>
    private void DoCollider()
    {
		speedY += 0.4f;
		y += speedY;

		moveRect = game.GetMoveObjectRect(x, y + 4);
		if(moveRect != game.nullRect) {
			float minDistX = Mathf.Abs(moveRect.x - x);
			if(Mathf.Abs(moveRect.xMax - x) < minDistX) {
				minDistX = Mathf.Abs(moveRect.xMax - x);
			}
			float minDistY = Mathf.Abs(moveRect.y - y);
			if(Mathf.Abs(moveRect.yMax - y) < minDistY) {
				minDistY = Mathf.Abs(moveRect.yMax - y);
			}
			if(minDistX < minDistY) {
				if(x < moveRect.x + moveRect.width/2) {
					x = game.LimitSmoothTo(2,x,moveRect.x - 1, 4, 0.2f);
				} else {
					
					x = game.LimitSmoothTo(2,x,moveRect.xMax + 1, 4, 0.2f);
				}
			} else {
				speedY = 0f;
				y = game.LimitSmoothTo(2,y,moveRect.y, 4, 0.2f);
			}
		} else if(game.IsLocGround((int)x, (int)y)) {
			speedY = 0f;
			y = ((int)(y/16f))*16;
		}
	}

    public override bool EventCall(string inVer, params float[] inVal)
    {
        if(!isOK) {
            return false;
        }
        // A revive at inVal[0], inVal[1] within 20 horizontally and 30 vertically pushes the item
        // 30 px away from it, or to the other side if that spot is blocked; an equal x moves
        // nothing. Returns true when a move starts.
        if(inVer == "moveitemsforrevive") {
            if(Mathf.Abs(inVal[1] - y) < 30 && Mathf.Abs(inVal[0] - x) < 20) {
                if(inVal[0] < x) {
                    if(MoveItem(x + 30)) {
                        return true;
                    } else if(MoveItem(x - 30)) {
                        return true;
                    }
                } else if(inVal[0] > x) {
                    if(MoveItem(x - 30)) {
                        return true;
                    } else if(MoveItem(x + 30)) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

	bool MoveItem(float inToX)
	{
		// The target needs ground 4 px below and no wall 4 px above; the easing over 30 steps
		// reuses any existing Easing.
		if(game.IsLocGround((int)inToX, (int)y + 4) && !game.IsLocWall(inToX, y - 4f)) {
			if(moveEase == null) {
				moveEase = new Easing(0f);
			}
			moveEase.Start(x,inToX, 30);
			move = true;
			return true;
		}
		return false;
	}

    private void SetScale(float inVal)
    {
		// Alpha is 0 up to half scale, then rises linearly: scale 0.75 gives alpha 0.5, and scale
		// 1 gives 1.
		float alpha = 0f;
		if(inVal > 0.5f) {
			alpha = Mathf.Clamp((inVal - 0.5f)*2f, 0f, 1f);
		}
		gfx.SetAlpha(renderer, alpha);

		pickupScale.x = inVal;
		pickupScale.y = inVal;
		pickup.transform.localScale = pickupScale;
	}

    public void SetPos(float inX, float inY)
    {
        pickupPos.x = inX;
        // y is flipped for Unity and raised by pickupHeight, so y 100 with height 14 draws at -86.
        pickupPos.y = -(inY - pickupHeight);
        pickup.transform.localPosition = pickupPos;
    }

    public void SetPosX(float inX)
    {
        pickupPos.x = inX;
        pickup.transform.localPosition = pickupPos;
    }
}
