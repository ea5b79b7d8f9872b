/*
 * Disorients the player on contact and can remove itself with a one-off effect. A Player-tagged
 * collider gets the Disoriented temporary item through its PlayerTemporaryItems component. With
 * destroyOnEnter set, it spawns the effect, notifies OnDestroyed listeners and destroys the
 * object, and m_Destroyed keeps OnDestroy from spawning the effect again.
 */
using System;
using UnityEngine;

namespace RogueAdventure
{
    public class DisorientPlayerTrigger : MonoBehaviour
    {
        public event Action OnDestroyed;
        public bool destroyOnEnter;
        public GameObject destroyEffect;
        public float destroyEffectLifetime;

        private bool m_Destroyed;

        private void OnTriggerEnter(Collider col)
        {
            if (col.tag == "Player")
            {
                // The Player-tagged collider is expected to carry PlayerTemporaryItems; the result
                // is used without a null check.
                col.GetComponent<PlayerTemporaryItems>().Activate(TemporaryItem.E_TemporaryItems.Disoriented);

                if (destroyOnEnter)
                {
                    if (destroyEffect != null)
                    {
                        GameObject effectInstance = Instantiate(destroyEffect, transform.position, Quaternion.identity);
                        Destroy(effectInstance, destroyEffectLifetime);
                        m_Destroyed = true;
                    }
                    if (OnDestroyed != null)
                        OnDestroyed();
                    Destroy(gameObject);
                }
            }
        }

        private void OnDestroy()
        {
            if (destroyEffect != null && !m_Destroyed)
            {
                GameObject effectInstance = Instantiate(destroyEffect, transform.position, Quaternion.identity);
                Destroy(effectInstance, destroyEffectLifetime);
            }
        }
    }
}
