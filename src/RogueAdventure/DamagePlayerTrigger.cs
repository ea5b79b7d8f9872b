/*
 * Damages the player on contact and can remove itself with a one-off effect. When a Player-tagged
 * collider enters, any IDamageable on it takes 1 collision damage. With destroyOnEnter set, it
 * spawns the effect, notifies OnDestroyed listeners and destroys the object. OnDestroy spawns the
 * effect only when the enter path has not already done so.
 */
using System;
using UnityEngine;

namespace RogueAdventure
{
    public class DamagePlayerTrigger : MonoBehaviour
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
                IDamageable dmg = col.GetComponent(typeof(IDamageable)) as IDamageable;
                if(dmg != null)
                    dmg.TakeDamage(1, DamageType.Collision, false);
                if (destroyOnEnter)
                {
                    if (destroyEffect != null)
                    {
                        GameObject effectInstance = Instantiate(destroyEffect, transform.position, Quaternion.identity);
                        Destroy(effectInstance, destroyEffectLifetime);
                        // Marks the effect as spawned, so OnDestroy, which runs after the Destroy
                        // below, does not spawn a second one.
                        m_Destroyed = true;
                    }
                    if(OnDestroyed != null)
                        OnDestroyed();
                        // Runs whether or not OnDestroyed has listeners; only the call above
                        // belongs to that if.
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
