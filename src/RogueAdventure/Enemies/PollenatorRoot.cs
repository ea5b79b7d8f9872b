/*
 * Spawns a root hazard in three phases: a warning effect, an emergence after a randomised delay,
 * and a timed death. The trigger collider stays off until Emerge, so the player can take
 * damageOnHit only while the root is up. Die then waits for the death animation's callback before
 * destroying the object.
 */
using UnityEngine;

using NORTEZA;

namespace RogueAdventure.Enemies
{
    [RequireComponent(typeof(Collider))]
    public class PollenatorRoot : MonoBehaviour
    {
        public Animator rootAnim;

        [Header("InitialState")]
        public GameObject willEmergeEffect;

        public float delayBeforeEmerge;

        [Header("Emerge")]
        public GameObject emergeEffect;
        public float emergeEffectLifetime;

        [Header("Root")]
        public GameObject rootObj;
        public float rootLifetime;

        public int damageOnHit;

        private Collider m_DamageCollider;

        private GameObject m_ActiveWillEmergeEffect;

        private void Awake()
        {
            m_DamageCollider = GetComponent<Collider>();
            // Disabled here so no trigger events fire during the warning phase.
            m_DamageCollider.enabled = false;
            rootObj.SetActive(false);

            if (willEmergeEffect != null)
            {
                m_ActiveWillEmergeEffect = Instantiate(willEmergeEffect, transform.position, Quaternion.identity);
                m_ActiveWillEmergeEffect.transform.SetParent(transform);
            }

            // The delay is delayBeforeEmerge plus or minus 1.5 seconds; for example, 4 gives a
            // delay between 2.5 and 5.5 seconds.
            Invoke("Emerge", Random.Range(delayBeforeEmerge - 1.5f, delayBeforeEmerge + 1.5f));
        }

        private void Emerge()
        {
            if (m_ActiveWillEmergeEffect != null)
                m_ActiveWillEmergeEffect.gameObject.SetActive(false);

            if (emergeEffect != null)
                Destroy(Instantiate(emergeEffect, transform.position, Quaternion.identity), emergeEffectLifetime);

            rootObj.gameObject.SetActive(true);
            m_DamageCollider.enabled = true;

            Invoke("Die", rootLifetime);
        }

        private void Die()
        {
            rootAnim.SetTriggerCallback(this, "death", () =>
            {
                Destroy(gameObject);
            });

        }

        private void OnTriggerEnter(Collider col)
        {
            if(col.tag == "Player")
            {
                IDamageable obj = col.GetComponent(typeof(IDamageable)) as IDamageable;
                // Damage is dealt once per trigger entry, not on every frame of contact.
                if (obj != null)
                    obj.TakeDamage(damageOnHit, DamageType.Collision, false);
            }
        }
        
    }
}
