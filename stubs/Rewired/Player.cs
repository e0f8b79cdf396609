// Plain stand-in for the Rewired input plug-in: a Player. Its actions are read from the joysticks
// assigned to it: an action is a button of the same name on those pads.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rewired
{
	public sealed class Player
	{
		internal Player()
		{
			this.controllers = new ControllerHelper(this);
		}

		public ControllerHelper controllers { get; }

		private bool Any(string action, bool before)
		{
			foreach (Joystick j in this.controllers.joysticks)
			{
				int i = j.ButtonIndex(action);
				if (i >= 0 && (before ? j.buttonsBefore[i] : j.buttonsNow[i])) return true;
			}
			return false;
		}

		/// <summary>True while the action's button is held on any assigned pad.</summary>
		public bool GetButton(string actionName)
		{
			return this.Any(actionName, false);
		}

		/// <summary>True on the frame (Pads.Step) the action went down.</summary>
		public bool GetButtonDown(string actionName)
		{
			return this.Any(actionName, false) && !this.Any(actionName, true);
		}

		/// <summary>True on the frame (Pads.Step) the action went up.</summary>
		public bool GetButtonUp(string actionName)
		{
			return !this.Any(actionName, false) && this.Any(actionName, true);
		}

		/// <summary>The virtual pads have no sticks: every axis rests at 0.</summary>
		public float GetAxis(string actionName)
		{
			return 0f;
		}

		public bool GetAnyButton()
		{
			foreach (Joystick j in this.controllers.joysticks)
			{
				if (j.GetAnyButton()) return true;
			}
			return false;
		}

		/// <summary>The virtual pads have no motors: nothing to set.</summary>
		public void SetVibration(int motorIndex, float motorLevel, float duration, bool stopOtherMotors)
		{
		}

		public sealed class ControllerHelper
		{
			private readonly Player owner;
			internal readonly List<Joystick> joysticks = new List<Joystick>();

			internal ControllerHelper(Player owner)
			{
				this.owner = owner;
			}

			public int joystickCount { get { return this.joysticks.Count; } }

			/// <summary>The assigned joysticks, in the order they were added (read-only view).</summary>
			public IList<Joystick> Joysticks { get { return new ReadOnlyCollection<Joystick>(this.joysticks); } }

			/// <summary>Assigns a plugged-in joystick.</summary>
			public void AddController(Joystick controller, bool removeFromOtherPlayers)
			{
				if (controller == null || !ReInput.joysticks.Contains(controller)) return;
				if (removeFromOtherPlayers)
				{
					foreach (Player p in ReInput.allPlayers)
					{
						if (p != this.owner) p.controllers.joysticks.Remove(controller);
					}
				}
				if (!this.joysticks.Contains(controller)) this.joysticks.Add(controller);
			}

			public void ClearAllControllers()
			{
				this.joysticks.Clear();
			}
		}
	}
}
