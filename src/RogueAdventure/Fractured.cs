/*
 * Breaks a fracturable object apart the first time it takes any damage, whatever the amount or
 * type. Explode marks the object dead, turns off its own collider and blows the chunks apart from
 * a point slightly above its centre. It also plays a sound at a random pitch and raises OnDeath.
 * Res rebuilds the chunks and clears the dead flag.
 */
using System;
using UnityEngine;
using RogueAdventure;

namespace RogueAdventure
{
    public class Fractured : MonoBehaviour, IDamageable
    {
        public event Action OnDamage;
        public event Action<IDamageable> OnDeath;

        private float m_ForceMin = 75;
        private float m_ForceMax = 100;

        bool m_IsDestroyed = false;
        FracturedObject m_FracturedObject;
        Collider m_Collider;

        public AudioClip explodeSound;
        public AudioSource explodeSource;

        void Awake()
        {
            m_FracturedObject = GetComponent<FracturedObject>();
            m_Collider = GetComponent<Collider>();

            // We don't need the chunks to collide with the player.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.GetComponent<Collider>() != null)
                {
                    // Child pieces that have a collider go on the CollideOnlyWithWorld layer.
                    child.gameObject.layer = LayerMask.NameToLayer("CollideOnlyWithWorld");
                }
            }
        }

        public bool IsDead()
        {
            return m_IsDestroyed;
        }

        public void TakeDamage(int amount, DamageType damageType, bool isCrit)
        {
            // Stops a second explosion and a repeated OnDeath once the object has broken.
            if (IsDead())
            {
                return;
            }

            Explode();
        }
        
        void Explode()
        {
            m_IsDestroyed = true;
            m_Collider.enabled = false;

            // The blast point is lifted 0.01 to 0.2 units above the object, and the force is
            // picked between 75 and 100.
            m_FracturedObject.Explode(transform.position + Vector3.up * UnityEngine.Random.Range(0.01f, 0.2f), UnityEngine.Random.Range(m_ForceMin, m_ForceMax));

            // Varies the pitch between 0.5 and 1.1 so that repeated explosions sound different.
            explodeSource.pitch = UnityEngine.Random.Range(0.5f, 1.1f);
            explodeSource.PlayOneShot(explodeSound);

            if (OnDeath != null)
                OnDeath(this);
        }

        void Res()
        {
            m_FracturedObject.ResetChunks();
            m_Collider.enabled = true;
            m_IsDestroyed = false;
        }
    }
}
