/*
 * Stands in for a pickup outside the active range and holds its parameters. Start stores them and
 * registers as inactive; IdleEvent is then polled, and once the position is in screen range it
 * requests a live Pickup with the same values and returns itself through Kill.
 */
using UnityEngine;

public class PickupInactive : GeneralObject
{
	private string status;
    public string pickupVersion;
    private int pickupScore;
    private string pickupStatus;
    private int pickupAmmo;
    private int pickupDir;

    public PickupInactive(Main inMain)
    {
        SetGeneralVars(inMain, 0, 0);
		game = inMain.game;
    }

    public override void Kill()
    {
        if(status == "killed") {
            return;
        }
        
        gfx.ReturnPickupInactive(this);
        status = "killed";
    }

    public void Start(string inVer, float inX, float inY, int inScore = 0, string inStatus = "", int inAmmo = 0, int inDir = 1)
    {
		game = main.game;
		status = "start";
		pickupVersion = inVer;
		x = inX;
		y = inY;
		pickupScore = inScore;
        pickupStatus = inStatus;
		pickupAmmo = inAmmo;
		pickupDir = inDir;
		// Called only for its effect; the returned graphics are not kept.
		gfx.GetLevelGfx("Pickups/" + inVer);

		game.InactivateObject(this);
    }

    public override bool IdleEvent ()
    {
		if(game.IsObjectInScreenRange(x, y)) {
			gfx.GetPickup(pickupVersion, x, y, pickupScore, pickupStatus, pickupAmmo, pickupDir);
            Kill();
			return false;
		}
		return true;
    }
}
