/*
 * Listens for the OnDestroyed event of the SlowDownTrigger on the same object, hooking in Awake
 * and unhooking in OnDisable, so that component must be present.
 */
using UnityEngine;
using RogueAdventure.Enemies;

namespace RogueAdventure
{
    public class AchievementWhenTriggerDestroyed : MonoBehaviour
    {
        void Awake()
        {
            GetComponent<SlowDownTrigger>().OnDestroyed += HandleDestroying;
        }

        void OnDisable()
        {
            GetComponent<SlowDownTrigger>().OnDestroyed -= HandleDestroying;
        }
			
        private void HandleDestroying()
        {
        }
    }
}
