/*
 * Launches the rigidbody along its facing at Start and arms a timed self-destroy. Two events end
 * it sooner: the trigger event raised by myTrigger, which is subscribed only while enabled, and a
 * physical collision. Each plays its sound through GameMaster when one exists, then both funnel
 * into DestroyThis.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure.Enemies
{
    public class EnemyProjectile : MonoBehaviour
    {
        public int damage;
        public float moveSpeed;
        public float lifetime;
        public AudioClip[] projectileHitAudio;
        public AudioClip[] projectileDestroyedAudio;
        public GameObject DestroyEffect;

        private Rigidbody m_Rigidbody;
        private Vector3 m_StartPosition;
        public EnemyProjectileTrigger myTrigger;

        void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        void OnEnable()
        {
            // myTrigger must be assigned before enabling, since a null reference here throws.
            myTrigger.OnTriggerEntered += HandlePlayerCollision;
        }

        void OnDisable()
        {
            myTrigger.OnTriggerEntered -= HandlePlayerCollision;
        }

        void Start()
        {
            m_Rigidbody.velocity = transform.forward * moveSpeed;
            m_StartPosition = transform.position;

            // This is a fallback; any hit handled below destroys the object first.
            Destroy(gameObject, lifetime);
        }

        void HandlePlayerCollision(Collider col)
        {
            // A collider without IDamageable takes no damage, yet still ends the projectile.
            IDamageable damageable = col.GetComponent(typeof(IDamageable)) as IDamageable;

            if (damageable != null)
            {
                damageable.TakeDamage(damage, DamageType.Projectile, false);
            }

            if (GameMaster.Instance != null)
            {
                projectileHitAudio.PlayAudio(GameMaster.Instance.audioSourcePrefab, transform);
            }
            DestroyThis();
        }

        void OnCollisionEnter(Collision col)
        {
            if (GameMaster.Instance != null)
            {
                projectileDestroyedAudio.PlayAudio(GameMaster.Instance.audioSourcePrefab, transform);
            }
            DestroyThis();
        }

        void DestroyThis()
        {
            if (DestroyEffect != null)
            {
                Object disInstance = Instantiate(DestroyEffect, transform.position, Quaternion.identity);
                // The effect is removed after one second whatever its own length.
                Destroy(disInstance, 1f);
            }

            Destroy(gameObject);
        }
    }
}
