// Plain stand-in for the Rewired input plug-in: the ReInput entry point. Always ready; players 0
// and 1 exist; the joysticks are the virtual pads plugged in through Rewired.StandIn.Pads.
using System;
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		internal static readonly List<Joystick> joysticks = new List<Joystick>();
		internal static readonly Player[] allPlayers = { new Player(0, "Player0"), new Player(1, "Player1") };

		public static bool isReady { get { return true; } }

		public static PlayerHelper players { get; } = new PlayerHelper();

		public static ControllerHelper controllers { get; } = new ControllerHelper();

		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

		internal static void RaiseConnected(Controller c)
		{
			Action<ControllerStatusChangedEventArgs> handler = ControllerConnectedEvent;
			if (handler != null) handler(new ControllerStatusChangedEventArgs(c.name, c.id, c.type));
		}

		internal static void RaiseDisconnected(Controller c)
		{
			Action<ControllerStatusChangedEventArgs> handler = ControllerDisconnectedEvent;
			if (handler != null) handler(new ControllerStatusChangedEventArgs(c.name, c.id, c.type));
		}

		internal static void ClearEventHandlers()
		{
			ControllerConnectedEvent = null;
			ControllerDisconnectedEvent = null;
		}

		public sealed class PlayerHelper
		{
			internal PlayerHelper()
			{
			}


			/// <summary>The player with this id, or null when there is none.</summary>
			public Player GetPlayer(int playerId)
			{
				return playerId >= 0 && playerId < allPlayers.Length ? allPlayers[playerId] : null;
			}

			public Player GetPlayer(string name)
			{
				foreach (Player p in allPlayers)
				{
					if (p.name == name) return p;
				}
				return null;
			}

			public IList<Player> GetPlayers()
			{
				return Array.AsReadOnly(allPlayers);
			}
		}

		public sealed class ControllerHelper
		{
			internal ControllerHelper()
			{
			}

			public int joystickCount { get { return joysticks.Count; } }

			/// <summary>The plugged-in joysticks, a fresh array each call (empty when none).</summary>
			public Joystick[] GetJoysticks()
			{
				return joysticks.ToArray();
			}

			public Controller GetController(ControllerType controllerType, int controllerId)
			{
				if (controllerType != ControllerType.Joystick) return null;
				foreach (Joystick j in joysticks)
				{
					if (j.id == controllerId) return j;
				}
				return null;
			}

			/// <summary>True when any player has this controller assigned.</summary>
			public bool IsControllerAssigned(ControllerType controllerType, Controller controller)
			{
				if (controller == null || controller.type != controllerType) return false;
				foreach (Player p in allPlayers)
				{
					if (p.controllers.ContainsController(controller)) return true;
				}
				return false;
			}

			public bool IsControllerAssigned(ControllerType controllerType, int controllerId)
			{
				return this.IsControllerAssigned(controllerType, this.GetController(controllerType, controllerId));
			}
		}
	}
}
