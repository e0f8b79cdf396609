// Plain stand-in for the Rewired input plug-in: controller types. Only joysticks exist here; they
// are virtual pads that Rewired.StandIn.Pads plugs in, presses and steps.
using System;
using System.Collections.Generic;

namespace Rewired
{
	public enum ControllerType
	{
		Keyboard,
		Mouse,
		Joystick,
		Custom
	}

	public class ControllerStatusChangedEventArgs : EventArgs
	{
		public ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
		{
			this.name = name;
			this.controllerId = controllerId;
			this.controllerType = controllerType;
		}

		public string name { get; }
		public int controllerId { get; }
		public ControllerType controllerType { get; }
	}

	/// <summary>
	/// A controller with named buttons. Press/Release change the held state at once; the state the
	/// game reads (GetButton, GetButtonDown, ...) is the snapshot taken by the last Pads.Step.
	/// </summary>
	public abstract class Controller
	{
		internal readonly string[] buttonNames;
		internal bool[] buttonsHeld;
		internal bool[] buttonsNow;
		internal bool[] buttonsBefore;

		internal Controller(int id, string name, ControllerType type, string[] buttonNames)
		{
			this.id = id;
			this.name = name;
			this.type = type;
			this.buttonNames = buttonNames;
			this.buttonsHeld = new bool[buttonNames.Length];
			this.buttonsNow = new bool[buttonNames.Length];
			this.buttonsBefore = new bool[buttonNames.Length];
		}

		public int id { get; }
		public string name { get; }
		public ControllerType type { get; }
		public bool isConnected { get; internal set; } = true;
		public int buttonCount { get { return this.buttonNames.Length; } }

		public bool GetButton(int index)
		{
			return index >= 0 && index < this.buttonsNow.Length && this.buttonsNow[index];
		}

		public bool GetButtonDown(int index)
		{
			return this.GetButton(index) && !this.buttonsBefore[index];
		}

		public bool GetButtonUp(int index)
		{
			return index >= 0 && index < this.buttonsNow.Length && !this.buttonsNow[index] && this.buttonsBefore[index];
		}

		public bool GetAnyButton()
		{
			for (int i = 0; i < this.buttonsNow.Length; i++)
			{
				if (this.GetButton(i)) return true;
			}
			return false;
		}

		public bool GetAnyButtonDown()
		{
			for (int i = 0; i < this.buttonsNow.Length; i++)
			{
				if (this.GetButtonDown(i)) return true;
			}
			return false;
		}

		internal int ButtonIndex(string action)
		{
			return action == null ? -1 : Array.IndexOf(this.buttonNames, action);
		}

		internal virtual void Snapshot()
		{
			bool[] swap = this.buttonsBefore;
			this.buttonsBefore = this.buttonsNow;
			this.buttonsNow = swap;
			Array.Copy(this.buttonsHeld, this.buttonsNow, this.buttonsHeld.Length);
		}

		public override string ToString()
		{
			return this.type + " " + this.id + " (" + this.name + ")";
		}
	}

	public abstract class ControllerWithAxes : Controller
	{
		internal readonly string[] axisNames;
		internal readonly float[] axesHeld;
		internal readonly float[] axesNow;

		internal ControllerWithAxes(int id, string name, ControllerType type, string[] buttonNames, string[] axisNames)
			: base(id, name, type, buttonNames)
		{
			this.axisNames = axisNames;
			this.axesHeld = new float[axisNames.Length];
			this.axesNow = new float[axisNames.Length];
		}


		public float GetAxis(int index)
		{
			return index >= 0 && index < this.axesNow.Length ? this.axesNow[index] : 0f;
		}

		internal int AxisIndex(string action)
		{
			return action == null ? -1 : Array.IndexOf(this.axisNames, action);
		}

		internal override void Snapshot()
		{
			base.Snapshot();
			Array.Copy(this.axesHeld, this.axesNow, this.axesHeld.Length);
		}
	}

	/// <summary>
	/// A virtual pad. Its buttons are named after the actions the game reads (see
	/// Rewired.StandIn.Pads.ButtonNames, whose order is the raw button index) and it has the two
	/// stick axes "Move Horizontal" and "Move Vertical". Two vibration motors, 0 and 1.
	/// </summary>
	public sealed class Joystick : ControllerWithAxes
	{
		internal Joystick(int id, string name, string[] buttonNames, string[] axisNames)
			: base(id, name, ControllerType.Joystick, buttonNames, axisNames)
		{
		}


		internal readonly StandIn.Vibration vibration = new StandIn.Vibration();
	}
}
