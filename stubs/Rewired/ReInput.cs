// Plain stand-in for the Rewired input plug-in: the ReInput entry point. Always ready; players 0
// and 1 exist; the joysticks are the virtual pads plugged in through Rewired.StandIn.Pads.
using System;
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		internal static readonly List<Joystick> joysticks = new List<Joystick>();
		internal static readonly Player[] allPlayers = { new Player(), new Player() };

		public static bool isReady { get { return true; } }

		public static PlayerHelper players { get; } = new PlayerHelper();

		public static ControllerHelper controllers { get; } = new ControllerHelper();

		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

		// Never raised: the virtual pads are not unplugged.
		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent { add { } remove { } }

		internal static void RaiseConnected(Joystick pad)
		{
			Action<ControllerStatusChangedEventArgs> handler = ControllerConnectedEvent;
			if (handler != null) handler(new ControllerStatusChangedEventArgs(pad));
		}

		internal static void ClearEventHandlers()
		{
			ControllerConnectedEvent = null;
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
		}

		public sealed class ControllerHelper
		{
			internal ControllerHelper()
			{
			}

			/// <summary>The plugged-in joysticks, a fresh array each call (empty when none).</summary>
			public Joystick[] GetJoysticks()
			{
				return joysticks.ToArray();
			}

			/// <summary>True when any player has this controller assigned.</summary>
			public bool IsControllerAssigned(ControllerType controllerType, Joystick controller)
			{
				if (controller == null) return false;
				foreach (Player p in allPlayers)
				{
					if (p.controllers.joysticks.Contains(controller)) return true;
				}
				return false;
			}
		}
	}
}
