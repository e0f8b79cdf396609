// Plain stand-in for the Rewired input plug-in: the driver API that a host or a test uses to plug
// virtual pads in, press their buttons and step the frame.
using System;

namespace Rewired.StandIn
{
	/// <summary>
	/// Drives the virtual pads. Press/Release take effect at the next Step(), which the driver calls
	/// once a frame before the game's Update: GetButtonDown is then true for that one frame,
	/// GetButton while held, and GetButtonUp on the frame after Release + Step.
	/// </summary>
	public static class Pads
	{
		// Button names of every pad; the position in this list is the raw button index.
		private static readonly string[] buttonNames = { "Jump", "Fire", "Action", "Fire2", "Dash", "Start", "Back", "B8", "B9", "B10" };

		private static int nextId;

		/// <summary>Plugs in a new pad (next id from 0) and raises ReInput.ControllerConnectedEvent.</summary>
		public static Joystick Plug(string name = "Virtual Pad")
		{
			Joystick pad = new Joystick(nextId++, name, buttonNames);
			ReInput.joysticks.Add(pad);
			ReInput.RaiseConnected(pad);
			return pad;
		}

		public static void Press(Joystick pad, string action)
		{
			pad.buttonsHeld[ButtonOf(pad, action)] = true;
		}

		public static void Release(Joystick pad, string action)
		{
			pad.buttonsHeld[ButtonOf(pad, action)] = false;
		}

		/// <summary>Once a frame, before the game's Update: takes in what was pressed since the last Step.</summary>
		public static void Step()
		{
			foreach (Joystick pad in ReInput.joysticks) pad.Snapshot();
		}

		/// <summary>
		/// Fresh start: drops every pad without events, empties both players, restarts pad ids at 0
		/// and removes every handler of ReInput.ControllerConnectedEvent. Call it before the game is built.
		/// </summary>
		public static void Reset()
		{
			ReInput.joysticks.Clear();
			foreach (Player p in ReInput.allPlayers) p.controllers.ClearAllControllers();
			ReInput.ClearEventHandlers();
			nextId = 0;
		}

		private static int ButtonOf(Joystick pad, string action)
		{
			int i = pad.ButtonIndex(action);
			if (i < 0) throw new ArgumentException("The virtual pad has no button '" + action + "'.", nameof(action));
			return i;
		}
	}
}
