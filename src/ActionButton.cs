using UnityEngine;

// The action key of each player (Game calls Click every held frame and ClickOff on release; Click2
// and ClickOff2 for player two). A press takes the pickup that waits for it (Pickup calls GetPickup
// while the player stands on it), else works the object that offers its action (StartGeneralObject,
// e.g. kicking a passage open), else helps up a fallen partner close by. A tap with nothing offered
// swaps the weapon in hand for the main gun and back; holding it drops the weapon (or the throwable).
public class ActionButton
{
	private const int DropFrames = 40;

	public bool buttonOn;
	public bool generalOn;
	public bool interactOn;

	private Game game;
	private Pickup[] pickup = new Pickup[2];
	private IObjectInteract[] general = new IObjectInteract[2];
	private bool[] interacting = new bool[2];
	private bool[] used = new bool[2];
	private int[] holdTime = new int[2];

	public ActionButton(Main inMain)
	{
		game = inMain.game;
	}

	public void StartLevel()
	{
		for (int i = 0; i < 2; i++)
		{
			Clear(i);
			general[i] = null;
		}
		UpdateFlags();
	}

	// A player left or joined: offers to a player that is gone are dropped.
	public void UpdatePlayers()
	{
		if (!game.playerOnA)
		{
			Clear(0);
			general[0] = null;
		}
		if (!game.playerOnB)
		{
			Clear(1);
			general[1] = null;
		}
		UpdateFlags();
	}

	public void GetPickup(Pickup inPickup, int inPlayerNr)
	{
		pickup[inPlayerNr - 1] = inPickup;
		UpdateFlags();
	}

	public void StartGeneralObject(IObjectInteract inObj, int inPlayerNr)
	{
		general[inPlayerNr - 1] = inObj;
		UpdateFlags();
	}

	public void EndGeneralObject(int inPlayerNr)
	{
		int i = inPlayerNr - 1;
		if (interacting[i] && general[i] != null)
		{
			general[i].InteractOff();
		}
		interacting[i] = false;
		general[i] = null;
		UpdateFlags();
	}

	public void Click()
	{
		Press(0);
	}

	public void Click2()
	{
		Press(1);
	}

	public void ClickOff()
	{
		Release(0);
	}

	public void ClickOff2()
	{
		Release(1);
	}

	private void Press(int i)
	{
		Player tPlayer = GetPlayer(i);
		if (tPlayer == null)
		{
			return;
		}
		holdTime[i]++;
		if (holdTime[i] == 1)
		{
			Pickup tPickup = pickup[i];
			pickup[i] = null;
			if (tPickup != null && tPickup.isOK && !tPickup.IsNotClose(tPlayer) && tPlayer.InPlay(false, true))
			{
				tPickup.DoPickup(tPlayer);
				used[i] = true;
			}
			else if (general[i] != null)
			{
				interacting[i] = true;
				used[i] = true;
			}
			else if (CloseToRevive(tPlayer))
			{
				tPlayer.SetReviving(true);
				used[i] = true;
			}
			UpdateFlags();
		}
		if (interacting[i])
		{
			if (general[i] == null || !general[i].Interact(i + 1))
			{
				interacting[i] = false;
			}
		}
		if (tPlayer.IsReviving() && !CloseToRevive(tPlayer))
		{
			tPlayer.SetReviving(false);
		}
		if (!used[i] && holdTime[i] == DropFrames && tPlayer.InPlay())
		{
			game.DropCurrentWeaponForMain(tPlayer);
			used[i] = true;
		}
	}

	private void Release(int i)
	{
		Player tPlayer = GetPlayer(i);
		if (interacting[i] && general[i] != null)
		{
			general[i].InteractOff();
		}
		if (tPlayer != null)
		{
			tPlayer.SetReviving(false);
			if (!used[i] && holdTime[i] > 0 && tPlayer.InPlay())
			{
				game.SwapCurrentWeaponForMain(tPlayer);
			}
		}
		Clear(i);
		UpdateFlags();
	}

	private bool CloseToRevive(Player inPlayer)
	{
		RevivePlayer tRevive = game.revivePlayer;
		return tRevive.isOK && tRevive.playerNr != inPlayer.playerNr && Mathf.Abs(tRevive.x - inPlayer.locX) < 24f && Mathf.Abs(tRevive.y - inPlayer.locY) < 24f;
	}

	private Player GetPlayer(int i)
	{
		if (i == 0)
		{
			return game.playerOnA ? game.player : null;
		}
		return game.playerOnB ? game.playerB : null;
	}

	private void Clear(int i)
	{
		pickup[i] = null;
		interacting[i] = false;
		used[i] = false;
		holdTime[i] = 0;
	}

	// Player one's offers light the touch action button.
	private void UpdateFlags()
	{
		buttonOn = pickup[0] != null;
		interactOn = general[0] != null;
		generalOn = general[0] != null || general[1] != null;
	}
}
