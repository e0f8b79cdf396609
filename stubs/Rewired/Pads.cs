// Plain stand-in for the Rewired input plug-in: the driver API that a host or a test uses to plug
// virtual pads in and out, press their buttons, move their sticks and step the frame.
using System;
using System.Collections.Generic;

namespace Rewired.StandIn
{
	/// <summary>
	/// Drives the virtual pads. Press/Release/SetAxis take effect at the next Step(), which the
	/// driver calls once a frame before the game's Update: GetButtonDown is then true for that one
	/// frame, GetButton while held, and GetButtonUp on the frame after Release + Step.
	/// </summary>
	public static class Pads
	{
		/// <summary>Button names of every pad; the position in this list is the raw button index.</summary>
		public static readonly IList<string> ButtonNames = Array.AsReadOnly(new[]
		{
			"Jump", "Fire", "Action", "Fire2", "Dash", "Start", "Back", "B8", "B9", "B10"
		});

		/// <summary>Axis names of every pad.</summary>
		public static readonly IList<string> AxisNames = Array.AsReadOnly(new[] { "Move Horizontal", "Move Vertical" });

		private static int nextId;

		/// <summary>Plugs in a new pad (next id from 0) and raises ReInput.ControllerConnectedEvent.</summary>
		public static Joystick Plug(string name = "Virtual Pad")
		{
			string[] buttons = new string[ButtonNames.Count];
			ButtonNames.CopyTo(buttons, 0);
			string[] axes = new string[AxisNames.Count];
			AxisNames.CopyTo(axes, 0);
			Joystick pad = new Joystick(nextId++, name, buttons, axes);
			ReInput.joysticks.Add(pad);
			ReInput.RaiseConnected(pad);
			return pad;
		}

		/// <summary>Removes the pad from every player and raises ReInput.ControllerDisconnectedEvent.</summary>
		public static void Unplug(Joystick pad)
		{
			if (pad == null || !ReInput.joysticks.Remove(pad)) return;
			foreach (Player p in ReInput.allPlayers) p.controllers.RemoveController(pad);
			pad.isConnected = false;
			ReInput.RaiseDisconnected(pad);
		}

		public static void Press(Joystick pad, string action)
		{
			pad.buttonsHeld[ButtonOf(pad, action)] = true;
		}

		public static void Release(Joystick pad, string action)
		{
			pad.buttonsHeld[ButtonOf(pad, action)] = false;
		}

		/// <summary>Sets a stick axis ("Move Horizontal"/"Move Vertical"), clamped to -1..1.</summary>
		public static void SetAxis(Joystick pad, string action, float value)
		{
			int i = pad.AxisIndex(action);
			if (i < 0) throw new ArgumentException("The virtual pad has no axis '" + action + "'.", nameof(action));
			pad.axesHeld[i] = Math.Max(-1f, Math.Min(1f, value));
		}

		/// <summary>Once a frame, before the game's Update: takes in what was pressed since the last Step.</summary>
		public static void Step()
		{
			foreach (Joystick pad in ReInput.joysticks) pad.Snapshot();
		}

		/// <summary>
		/// Fresh start: drops every pad without events, empties both players, clears their
		/// vibration, restarts pad ids at 0 and removes every handler of the two ReInput events.
		/// Call it before the game is built.
		/// </summary>
		public static void Reset()
		{
			ReInput.joysticks.Clear();
			foreach (Player p in ReInput.allPlayers)
			{
				p.controllers.ClearAllControllers();
				p.vibration.Clear();
			}
			ReInput.ClearEventHandlers();
			nextId = 0;
		}

		/// <summary>The last vibration set on this pad through a player it was assigned to.</summary>
		public static Vibration LastVibration(Joystick pad)
		{
			return pad.vibration;
		}

		/// <summary>The last vibration asked of this player (also recorded when no pad was assigned).</summary>
		public static Vibration LastVibration(int playerId)
		{
			return ReInput.allPlayers[playerId].vibration;
		}

		private static int ButtonOf(Joystick pad, string action)
		{
			int i = pad.ButtonIndex(action);
			if (i < 0) throw new ArgumentException("The virtual pad has no button '" + action + "'.", nameof(action));
			return i;
		}
	}

	/// <summary>Last motor levels (0..1) and durations (seconds, 0 = until changed) of motors 0 and 1.</summary>
	public sealed class Vibration
	{
		private readonly float[] levels = new float[2];
		private readonly float[] durations = new float[2];

		public IList<float> Levels { get { return Array.AsReadOnly(this.levels); } }

		/// <summary>How many SetVibration calls reached this pad or player.</summary>
		public int Calls { get; private set; }

		internal void Set(int motor, float level, float duration, bool stopOthers)
		{
			if (motor < 0 || motor >= this.levels.Length) return;
			this.Calls++;
			if (stopOthers)
			{
				Array.Clear(this.levels, 0, this.levels.Length);
				Array.Clear(this.durations, 0, this.durations.Length);
			}
			this.levels[motor] = Math.Max(0f, Math.Min(1f, level));
			this.durations[motor] = Math.Max(0f, duration);
		}

		internal void Stop()
		{
			Array.Clear(this.levels, 0, this.levels.Length);
			Array.Clear(this.durations, 0, this.durations.Length);
		}

		internal void Clear()
		{
			this.Stop();
			this.Calls = 0;
		}

		public override string ToString()
		{
			return "motors " + this.levels[0] + "/" + this.levels[1] + " for " + this.durations[0] + "/" + this.durations[1] + " s";
		}
	}
}
