/*
 * Passes this object's trigger enter and exit events to subscribers, but only for colliders tagged
 * Player.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemyDamageTrigger : MonoBehaviour
    {
        public event System.Action<Collider> TriggerEnter;
        public event System.Action<Collider> TriggerExit;

        private void OnTriggerEnter(Collider col)
        {
            // Colliders with other tags are dropped here, so subscribers only ever receive the
            // player.
            if (col.tag == "Player" && TriggerEnter != null)
                TriggerEnter(col);
        }

        private void OnTriggerExit(Collider col)
        {
            if (col.tag == "Player" && TriggerExit != null)
                TriggerExit(col);
        }
    }
}
