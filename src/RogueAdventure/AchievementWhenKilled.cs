/*
 * Listens for the death event of the EnemyHealth on the same object, subscribing once in Awake and
 * unsubscribing in OnDisable.
 */
using UnityEngine;
using RogueAdventure.Enemies;

namespace RogueAdventure
{
    public class AchievementWhenKilled : MonoBehaviour
    {
        void Awake()
        {
            GetComponent<EnemyHealth>().OnDeath += HandleDeath;
        }

        void OnDisable()
        {
            GetComponent<EnemyHealth>().OnDeath -= HandleDeath;
        }


        private void HandleDeath(IDamageable obj)
        {
        }
    }
}
