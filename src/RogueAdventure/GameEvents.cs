/*
 * Maps each Events value to a matching static event and raises it when anyone is subscribed;
 * values with no case do nothing.
 */
using System;
using UnityEngine;


namespace RogueAdventure {
	public static class GameEvents {
		public enum Events {
			PlayerSpawned,
			ObjectiveCompleted,
		}

		public static event Action OnPlayerSpawned;
		public static event Action OnObjectiveCompleted;

		public static void TriggerEvent(Events e) {
			switch(e) {
				case Events.PlayerSpawned:
					TriggerEvent(OnPlayerSpawned);
					break;
				case Events.ObjectiveCompleted:
					TriggerEvent(OnObjectiveCompleted);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The null check lets a trigger fire with no subscribers.
		/// </summary>
		private static void TriggerEvent(Action action) {
			if (action != null) {
				action();
			}
		}
	}
}
