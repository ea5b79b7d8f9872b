/*
 * Slows a player-tagged collider that enters the trigger, if it implements ISlowable, using the
 * arguments 0.5 and 5. If destroyOnEnter is set, it then spawns a timed effect, raises OnDestroyed
 * and destroys itself.
 */
using System;
using UnityEngine;

namespace RogueAdventure
{
    public class SlowDownTrigger : MonoBehaviour
    {
        public bool destroyOnEnter;
        public GameObject destroyEffect;
        public float destroyEffectLifetime;

        public event Action OnDestroyed;

        void OnTriggerEnter(Collider col)
        {
            if (col.tag == "Player")
            {
                // The non-generic GetComponent with a type lets an interface be looked up; the
                // result is null if no component on the object implements it.
                var slowable = col.GetComponent(typeof(ISlowable)) as ISlowable;
                if (slowable != null)
                {
                    slowable.Slow(0.5f, 5);
                }

                // Runs even when the player has no ISlowable, so the trigger is still used up.
                if (destroyOnEnter)
                {
                    if (destroyEffect != null)
                    {
                        var go = Instantiate(destroyEffect, transform.position, Quaternion.identity);
                        Destroy(go, destroyEffectLifetime);
                    }

                    // Subscribers are notified before Destroy, while this object still exists.
                    if (OnDestroyed != null)
                        OnDestroyed();

                    Destroy(gameObject);
                }
            }
        }
    }
}
