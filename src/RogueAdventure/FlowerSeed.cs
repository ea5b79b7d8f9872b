/*
 * Launches seeds as particles one at a time and spawns a copy of collisionObject wherever a
 * particle hits something. Emit starts a coroutine that emits one particle every emissionSpeed
 * seconds. For example, Emit(3) with the default 0.2 emits particles at about 0, 0.2 and 0.4
 * seconds. The collision callback reads the hit points into a reused list and instantiates an
 * object at each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RogueAdventure;
using RogueAdventure.Enemies;

namespace RogueAdventure
{
    public class FlowerSeed : MonoBehaviour
    {
        public float emissionSpeed = 0.2f;
     
        public GameObject collisionObject;

        public float destroyTime;

        private ParticleSystem m_ParticleSystem;
        private List<ParticleCollisionEvent> m_ParticleCollisionEvents = new List<ParticleCollisionEvent>();
        private Coroutine m_EmitSeedsRoutine;

        void Awake()
        {
            m_ParticleSystem = GetComponent<ParticleSystem>();
        }

        public void Emit(int seeds)
        {
            // A new call stops the running sequence, so any seeds the earlier call had not yet
            // emitted are dropped.
            if (m_EmitSeedsRoutine != null)
            {
                StopCoroutine(m_EmitSeedsRoutine);
            }
            
            m_EmitSeedsRoutine = StartCoroutine(EmitSeeds(seeds));
        }

        private IEnumerator EmitSeeds(int seeds)
        {
            for (int i = 0; i < seeds; i++)
            {
                m_ParticleSystem.Emit(1);
                yield return new WaitForSeconds(emissionSpeed);
            }
        }
        
        void OnParticleCollision(GameObject other)
        {
            // Fills the reused list with this frame's hits against other.
            m_ParticleSystem.GetCollisionEvents(other, m_ParticleCollisionEvents);

            if (collisionObject != null)
            {
                for (int i = 0; i < m_ParticleCollisionEvents.Count; i++)
                {
                    GameObject obj = Instantiate(collisionObject, m_ParticleCollisionEvents[i].intersection, Quaternion.identity);

                    // When destroyTime is zero or negative, the spawned objects are not destroyed
                    // by this code.
                    if (destroyTime > 0)
                    {
                        Destroy(obj, destroyTime);
                    }
                }
            }
        }
    }
}
