/*
 * Stand-in for the Rewired input library (a plain stand-in, not the library). The host names the
 * actions with ReInput.Configure, which creates player 0 with one CustomController tagged "touchi".
 * The controller's buttons are named after the actions and its axes 0 and 1 feed the actions
 * "MoveHorizontal" and "MoveVertical". Once a frame (ReInput.Update, called by the frame loop) the
 * controller's values are latched into the actions, so GetButtonDown is true only on the frame a
 * button went down, and the input event delegates registered for an action are raised on the frame
 * its button went up (ButtonJustReleased, the only event type).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public enum UpdateLoopType
	{
		Update
	}

	public enum InputActionEventType
	{
		ButtonJustReleased
	}

	public struct InputActionEventData
	{
	}

	public static class ReInput
	{
		private const string TouchControllerTag = "touchi";
		internal const string HorizontalAction = "MoveHorizontal";
		internal const string VerticalAction = "MoveVertical";

		// Null until the host has configured the input; then it holds player 0.
		public static PlayerHelper players { get; private set; }

		// Defines the actions (id and name) and creates player 0 with the "touchi" custom
		// controller. Calling it again starts over with fresh players and no delegates.
		public static void Configure(params (int id, string name)[] actions)
		{
			ResetState();
			var list = new List<InputAction>();
			foreach (var action in actions)
			{
				list.Add(new InputAction(action.id, action.name));
			}
			var controller = new CustomController(TouchControllerTag);
			var player = new Player(0, list, controller);
			players = new PlayerHelper(new List<Player> { player });
		}

		// Once a frame, before the scripts' Update: latches the controllers into the actions and
		// raises the input event delegates.
		internal static void Update()
		{
			if (players is null)
			{
				return;
			}
			foreach (Player player in players.AllPlayers)
			{
				player.Latch();
			}
			foreach (Player player in players.AllPlayers)
			{
				player.RaiseEvents();
			}
		}

		internal static void ResetState()
		{
			players = null;
		}

		public sealed class PlayerHelper
		{
			private readonly List<Player> m_Players;

			internal PlayerHelper(List<Player> players)
			{
				m_Players = players;
			}

			public IList<Player> AllPlayers
			{
				get { return m_Players.AsReadOnly(); }
			}

			public Player GetPlayer(int playerId)
			{
				foreach (Player player in m_Players)
				{
					if (player.id == playerId)
					{
						return player;
					}
				}
				return null;
			}
		}
	}

	internal sealed class InputAction
	{
		internal readonly int id;
		internal readonly string name;
		internal bool m_Value;
		internal bool m_Previous;
		internal float m_Axis;

		public InputAction(int id, string name)
		{
			this.id = id;
			this.name = name;
		}
	}

	public sealed class Player
	{
		private readonly List<InputAction> m_Actions;
		private readonly CustomController m_Controller;
		private readonly List<(Action<InputActionEventData> callback, int actionId)> m_Delegates =
			new List<(Action<InputActionEventData>, int)>();

		internal Player(int id, List<InputAction> actions, CustomController controller)
		{
			this.id = id;
			m_Actions = actions;
			m_Controller = controller;
			controllers = new ControllerHelper(controller);
		}

		public int id { get; }

		public ControllerHelper controllers { get; }

		public bool GetButton(string actionName)
		{
			InputAction action = Find(actionName);
			return action != null && action.m_Value;
		}

		public bool GetButtonDown(string actionName)
		{
			InputAction action = Find(actionName);
			return action != null && action.m_Value && !action.m_Previous;
		}

		public float GetAxisRaw(string actionName)
		{
			InputAction action = Find(actionName);
			return action == null ? 0f : action.m_Axis;
		}

		// The only event type is ButtonJustReleased.
		public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId)
		{
			if (callback != null)
			{
				m_Delegates.Add((callback, actionId));
			}
		}

		public void RemoveInputEventDelegate(Action<InputActionEventData> callback)
		{
			m_Delegates.RemoveAll(d => d.callback == callback);
		}

		private InputAction Find(string actionName)
		{
			foreach (InputAction action in m_Actions)
			{
				if (action.name == actionName)
				{
					return action;
				}
			}
			return null;
		}

		internal void Latch()
		{
			foreach (InputAction action in m_Actions)
			{
				action.m_Previous = action.m_Value;
				action.m_Value = m_Controller.TakeButton(action.name);
				if (action.name == ReInput.HorizontalAction)
				{
					action.m_Axis = m_Controller.GetAxis(0);
				}
				else if (action.name == ReInput.VerticalAction)
				{
					action.m_Axis = m_Controller.GetAxis(1);
				}
				else
				{
					action.m_Axis = action.m_Value ? 1f : 0f;
				}
			}
		}

		internal void RaiseEvents()
		{
			foreach (var d in m_Delegates.ToArray())
			{
				if (!m_Delegates.Contains(d))
				{
					continue;
				}
				InputAction action = null;
				foreach (InputAction a in m_Actions)
				{
					if (a.id == d.actionId)
					{
						action = a;
					}
				}
				if (action == null || action.m_Value || !action.m_Previous)
				{
					continue;
				}
				try
				{
					d.callback(new InputActionEventData());
				}
				catch (Exception e)
				{
					Host.Report(e);
				}
			}
		}

		public sealed class ControllerHelper
		{
			private readonly CustomController m_Controller;

			internal ControllerHelper(CustomController controller)
			{
				m_Controller = controller;
			}

			public T GetControllerWithTag<T>(string tag) where T : CustomController
			{
				return m_Controller.tag == tag ? m_Controller as T : null;
			}
		}
	}

	public class CustomController
	{
		private readonly Dictionary<string, bool> m_Buttons = new Dictionary<string, bool>();
		private readonly HashSet<string> m_Tapped = new HashSet<string>();
		private readonly float[] m_Axes = new float[2];

		internal CustomController(string tag)
		{
			this.tag = tag;
		}

		public string tag { get; }

		// Sets the button named after an action. A press that is released again before the next
		// frame still counts as down for one frame.
		public void SetButtonValue(string name, bool value)
		{
			if (value)
			{
				m_Tapped.Add(name);
			}
			m_Buttons[name] = value;
		}

		// Axis 0 feeds "MoveHorizontal", axis 1 "MoveVertical"; values are clamped to -1..1.
		public void SetAxisValue(int index, float value)
		{
			if (index >= 0 && index < m_Axes.Length)
			{
				m_Axes[index] = Math.Max(-1f, Math.Min(1f, value));
			}
		}

		internal bool TakeButton(string name)
		{
			bool tapped = m_Tapped.Remove(name);
			m_Buttons.TryGetValue(name, out bool value);
			return value || tapped;
		}

		internal float GetAxis(int index)
		{
			return m_Axes[index];
		}
	}
}
