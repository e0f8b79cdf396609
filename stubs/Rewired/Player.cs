// Plain stand-in for the Rewired input plug-in: a Player. Its actions are read from the joysticks
// assigned to it: an action is a button (or axis) of the same name on those pads.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rewired
{
	public sealed class Player
	{
		internal Player(int id, string name)
		{
			this.id = id;
			this.name = name;
			this.controllers = new ControllerHelper(this);
		}

		public int id { get; }
		public string name { get; }
		public ControllerHelper controllers { get; }

		/// <summary>Last vibration asked of this player (whether or not a pad was assigned).</summary>
		internal readonly StandIn.Vibration vibration = new StandIn.Vibration();

		private bool AnyNow(string action)
		{
			foreach (Joystick j in this.controllers.joysticks)
			{
				int i = j.ButtonIndex(action);
				if (i >= 0 && j.buttonsNow[i]) return true;
			}
			return false;
		}

		private bool AnyBefore(string action)
		{
			foreach (Joystick j in this.controllers.joysticks)
			{
				int i = j.ButtonIndex(action);
				if (i >= 0 && j.buttonsBefore[i]) return true;
			}
			return false;
		}

		/// <summary>True while the action's button is held on any assigned pad.</summary>
		public bool GetButton(string actionName)
		{
			return this.AnyNow(actionName);
		}

		/// <summary>True on the frame (Pads.Step) the action went down.</summary>
		public bool GetButtonDown(string actionName)
		{
			return this.AnyNow(actionName) && !this.AnyBefore(actionName);
		}

		/// <summary>True on the frame (Pads.Step) the action went up.</summary>
		public bool GetButtonUp(string actionName)
		{
			return !this.AnyNow(actionName) && this.AnyBefore(actionName);
		}

		/// <summary>The axis value of largest magnitude among the assigned pads; 0 when none.</summary>
		public float GetAxis(string actionName)
		{
			float best = 0f;
			foreach (Joystick j in this.controllers.joysticks)
			{
				int i = j.AxisIndex(actionName);
				if (i >= 0 && Math.Abs(j.axesNow[i]) > Math.Abs(best)) best = j.axesNow[i];
			}
			return best;
		}

		public bool GetAnyButton()
		{
			foreach (Joystick j in this.controllers.joysticks)
			{
				if (j.GetAnyButton()) return true;
			}
			return false;
		}

		public bool GetAnyButtonDown()
		{
			foreach (Joystick j in this.controllers.joysticks)
			{
				if (j.GetAnyButtonDown()) return true;
			}
			return false;
		}

		public void SetVibration(int motorIndex, float motorLevel)
		{
			this.SetVibration(motorIndex, motorLevel, 0f, false);
		}

		public void SetVibration(int motorIndex, float motorLevel, float duration)
		{
			this.SetVibration(motorIndex, motorLevel, duration, false);
		}

		public void SetVibration(int motorIndex, float motorLevel, bool stopOtherMotors)
		{
			this.SetVibration(motorIndex, motorLevel, 0f, stopOtherMotors);
		}

		/// <summary>
		/// Sets one motor on every assigned pad (level clamped to 0..1, duration 0 = until changed)
		/// and records it on the player too. A motor index outside 0..1 is ignored.
		/// </summary>
		public void SetVibration(int motorIndex, float motorLevel, float duration, bool stopOtherMotors)
		{
			this.vibration.Set(motorIndex, motorLevel, duration, stopOtherMotors);
			foreach (Joystick j in this.controllers.joysticks)
			{
				j.vibration.Set(motorIndex, motorLevel, duration, stopOtherMotors);
			}
		}

		public void StopVibration()
		{
			this.vibration.Stop();
			foreach (Joystick j in this.controllers.joysticks)
			{
				j.vibration.Stop();
			}
		}

		public override string ToString()
		{
			return this.name;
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

			public bool ContainsController(Controller controller)
			{
				Joystick j = controller as Joystick;
				return j != null && this.joysticks.Contains(j);
			}

			/// <summary>Assigns a plugged-in joystick; other controller kinds are ignored.</summary>
			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				Joystick j = controller as Joystick;
				if (j == null || !ReInput.joysticks.Contains(j)) return;
				if (removeFromOtherPlayers)
				{
					foreach (Player p in ReInput.allPlayers)
					{
						if (p != this.owner) p.controllers.joysticks.Remove(j);
					}
				}
				if (!this.joysticks.Contains(j)) this.joysticks.Add(j);
			}

			public void AddController(ControllerType controllerType, int controllerId, bool removeFromOtherPlayers)
			{
				this.AddController(ReInput.controllers.GetController(controllerType, controllerId), removeFromOtherPlayers);
			}

			public void RemoveController(Controller controller)
			{
				Joystick j = controller as Joystick;
				if (j != null) this.joysticks.Remove(j);
			}

			public void RemoveController(ControllerType controllerType, int controllerId)
			{
				this.RemoveController(ReInput.controllers.GetController(controllerType, controllerId));
			}

			public void ClearAllControllers()
			{
				this.joysticks.Clear();
			}
		}
	}
}
