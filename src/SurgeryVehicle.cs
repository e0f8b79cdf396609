using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vehicle that brings the players back at a checkpoint (Player.StartWaitSurgeryVehicle).
/// Each level and each reset starts it idle, with no player waiting for it.
/// </summary>
public class SurgeryVehicle
{
	public string status;
	private Main main;
	private Game game;

	public SurgeryVehicle(Main inMain, Game a1)
	{
		main = inMain;
		game = a1;
		status = "idle";
	}

	public void InitLevel()
	{
		status = "idle";
	}

	public void Reset()
	{
		status = "idle";
	}
}
