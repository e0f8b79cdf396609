// Plain stand-in for the Rewired input plug-in: controller types. Only joysticks exist here; they
// are virtual pads that Rewired.StandIn.Pads plugs in, presses and steps.
using System;

namespace Rewired
{
	public enum ControllerType
	{
		Joystick
	}

	public class ControllerStatusChangedEventArgs : EventArgs
	{
		internal ControllerStatusChangedEventArgs(Joystick pad)
		{
			this.name = pad.name;
			this.controllerId = pad.id;
			this.controllerType = pad.type;
		}

		public string name { get; }
		public int controllerId { get; }
		public ControllerType controllerType { get; }
	}

	/// <summary>
	/// A virtual pad with the buttons of Rewired.StandIn.Pads, named after the actions the game
	/// reads, and no sticks. Press/Release change the held state at once; the state the game reads is
	/// the snapshot taken by the last Pads.Step.
	/// </summary>
	public sealed class Joystick
	{
		internal readonly string[] buttonNames;
		internal readonly bool[] buttonsHeld;
		internal bool[] buttonsNow;
		internal bool[] buttonsBefore;

		internal Joystick(int id, string name, string[] buttonNames)
		{
			this.id = id;
			this.name = name;
			this.buttonNames = buttonNames;
			this.buttonsHeld = new bool[buttonNames.Length];
			this.buttonsNow = new bool[buttonNames.Length];
			this.buttonsBefore = new bool[buttonNames.Length];
		}

		internal int id { get; }
		public string name { get; }
		public ControllerType type { get { return ControllerType.Joystick; } }

		public bool GetAnyButtonDown()
		{
			for (int i = 0; i < this.buttonsNow.Length; i++)
			{
				if (this.buttonsNow[i] && !this.buttonsBefore[i]) return true;
			}
			return false;
		}

		internal bool GetAnyButton()
		{
			return Array.IndexOf(this.buttonsNow, true) >= 0;
		}

		internal int ButtonIndex(string action)
		{
			return action == null ? -1 : Array.IndexOf(this.buttonNames, action);
		}

		internal void Snapshot()
		{
			bool[] swap = this.buttonsBefore;
			this.buttonsBefore = this.buttonsNow;
			this.buttonsNow = swap;
			Array.Copy(this.buttonsHeld, this.buttonsNow, this.buttonsHeld.Length);
		}
	}
}
