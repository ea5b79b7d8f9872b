/*
 * Drives a player shot from spawn to destruction. Awake turns active cards into flags, and Start
 * launches the Rigidbody forward and fixes a travel range. Update removes the shot once it has
 * gone past that range, and OnTriggerEnter rolls damage against enemies. Every exit runs through
 * DestroyThis, which raises OnProjectileDestroyed for original shots and spawns card effects. The
 * spawner must set owner and call the setters right after instantiation, because Awake has already
 * run by then and Start reads owner before the first Update.
 */
using RogueAdventure.Cards;
using NORTEZA.Helpers;
using System;
using UnityEngine;
using static NORTEZA.Extensions;

namespace RogueAdventure
{
    [RequireComponent(typeof(Rigidbody))]
    public class PlayerProjectile : MonoBehaviour
    {

		/// <summary>
		/// Raised with the projectile's final position, and only by projectiles flagged through
		/// SetToOriginal.
		/// </summary>
		public static event Action<Vector3> OnProjectileDestroyed;

		public float moveSpeed;

        [Header("Normal audio")]
        public AudioClip[] projectileHitAudio = null;

        public AudioClip[] projectileDestroyedAudio = null;

        [Header("Crit audio")]
        public AudioClip[] projectileHitCritAuduio = null;

        public AudioClip[] projectileDestroyedCritAudio = null;

        public GameObject DestroyEffect = null;

        public GameObject poisonedObject = null;

        public GameObject lureObject;

        /// <summary>
        /// Read only in Start. When set, it must carry a PlayerTemporaryItems component, since the
        /// GetComponent result is used without a null check.
        /// </summary>
        public Transform owner = null;

        private Rigidbody m_Rigidbody = null;

        private Vector3 m_StartPosition = Vector3.zero;

        private float m_Range = 0.0f;

        private bool m_IsOriginal = false;

        private bool m_IsPenetrable = false;

        private bool m_IsPoisoned = false;

        private bool m_IsStunnable = false;

        private bool m_IsFirstBullet = false;

        private bool m_WasCritHit = false;

        void Awake()
		{
            m_Rigidbody = GetComponent<Rigidbody>();

            // Vaseline and DDT are sampled once here, so activating them later does not affect
            // shots already in flight; Radio is checked again on each hit.
            if (CardMaster.Instance.IsCardActivated(Card.CardType.Vaseline))
            {
                m_IsPenetrable = true;
            }

            if (CardMaster.Instance.IsCardActivated(Card.CardType.DDT))
            {
                m_IsPoisoned = true;
            }

            if (CardMaster.Instance.IsCardActivated(Card.CardType.Radio))
            {
                m_IsStunnable = true;
            }
        }

        private void Start()
        {

            m_Rigidbody.velocity = transform.forward * this.moveSpeed;
            this.m_StartPosition = transform.position;

            // A Powerless temporary item shrinks the range to 0.5 units, so the shot vanishes
            // almost at once; otherwise the session's ProjectileRange applies.
            if(owner != null)
            {
                if(owner.GetComponent<PlayerTemporaryItems>().IsActive(TemporaryItem.E_TemporaryItems.Powerless))
                {
                    this.m_Range = 0.5f;
                }
                else
                {
                    this.m_Range = Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileRange;
                }
            }
            else
            {
                this.m_Range = Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileRange;
            }

        }

        // Update is called once per frame
        void Update()
        {
            // Measured in a straight line from the spawn point. With range 10, the shot goes on
            // the first frame it is more than 10 units out, and the destroy sound plays.
            if (Vector3.Distance(transform.position, m_StartPosition) > m_Range) {
                DestroyThis(true);
            }

        }

        /// <summary>
        /// Marks the shot that the MotivationBoost, Clover and Lure card effects apply to.
        /// </summary>
        public void SetToFirstBullet()
        {
            m_IsFirstBullet = true;
        }

        public void SetToOriginal()
        {
            m_IsOriginal = true;
        }

        /// <summary>
        /// Overrides the Vaseline check from Awake, so the shot keeps flying after hitting enemies.
        /// </summary>
        public void SetToPenetrable()
        {
            m_IsPenetrable = true;
        }


        private void OnTriggerEnter(Collider col)
        {
            if (col.tag == "Enemy")
            {
                IDamageable damageable = col.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    // Seeded from the hash of the current time plus 1 to 9, since the integer
                    // UnityEngine.Random.Range excludes its upper bound.
                    System.Random random = new System.Random(Time.time.GetHashCode() + UnityEngine.Random.Range(1, 10));

                    // Both bounds are scaled and then truncated, and the +1 makes the maximum
                    // reachable. With min 10, max 20 and multiplier 1.5, the bounds become 15 and
                    // 30, so damage is 15 to 30 inclusive.
                    int damageMin = (int)(Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin * Singleton<GameMaster>.Instance.CurrentSessionAttributes.DamageMultiplier);
                    int damageMax = (int)(Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax * Singleton<GameMaster>.Instance.CurrentSessionAttributes.DamageMultiplier);
                    var damageAmount = UnityEngine.Random.Range(damageMin, damageMax + 1);

                    if (m_IsFirstBullet && CardMaster.Instance.IsCardActivated(Card.CardType.MotivationBoost))
                    {
                        damageAmount += 25; // Motivation boost card effect
                    }

                    // Clover forces a crit on the first bullet, and the doubling comes after the
                    // boost: a roll of 20 with MotivationBoost deals (20 + 25) * 2 = 90.
                    if (m_IsFirstBullet && CardMaster.Instance.IsCardActivated(Card.CardType.Clover))
                    {
                        m_WasCritHit = true;
                        damageable.TakeDamage(damageAmount * 2, DamageType.Projectile, true);
                    }

                    else if (random.NextDouble() <= Singleton<GameMaster>.Instance.CurrentSessionAttributes.CritChance)
                    {
                        m_WasCritHit = true;
                        damageable.TakeDamage(damageAmount * 2, DamageType.Projectile, true);
                    }

                    else
                    {
                        damageable.TakeDamage(damageAmount, DamageType.Projectile, false);
                    }
                }

                // The stun applies whenever Radio is active, even if the enemy has no IDamageable.
                if (CardMaster.Instance.IsCardActivated(Card.CardType.Radio))
                {
                    IStunnable stunnable = col.GetComponent(typeof(IStunnable)) as IStunnable;
                    if (stunnable != null) 
                    {
                        stunnable.Stun(3.0f);
                    }
                }

                // m_WasCritHit is never cleared, so after one crit a piercing shot plays the crit
                // sound on all its later hits too.
                if (m_WasCritHit)
                {
                    projectileHitCritAuduio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
                }
                else
                {
                    projectileHitAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
                }

                if (!m_IsPenetrable)
                {
                    DestroyThis(false);
                }
            }
            else
            {
                // Any trigger not tagged Enemy ends the shot and plays the destroy sound.
                DestroyThis(true);
            }
        }

        /// <summary>
        /// playDestroySound is false only when an enemy consumed the shot, because the hit sound
        /// has already played.
        /// </summary>
        private void DestroyThis(bool playDestroySound)
        {
            if(m_IsOriginal)
            {
                if(OnProjectileDestroyed != null)
                {
                    OnProjectileDestroyed.Invoke(transform.position);
                }
            }

            if(m_IsPoisoned)
            {
                System.Random random = new System.Random(Time.time.GetHashCode() + UnityEngine.Random.Range(1, 10));
                // The poison cloud uses the session's CritChance as its spawn probability and is
                // placed at ground height y = 0.
                if (random.NextDouble() <= Singleton<GameMaster>.Instance.CurrentSessionAttributes.CritChance && poisonedObject != null)
                {
                    Instantiate(poisonedObject, new Vector3(transform.position.x, 0.0f, transform.position.z), Quaternion.identity);
                }
            }

            if (m_IsFirstBullet && CardMaster.Instance.IsCardActivated(Card.CardType.Lure))
            {
                System.Random random = new System.Random(Time.time.GetHashCode() + UnityEngine.Random.Range(1, 10));
                // About a 50% chance to drop a lure where the first bullet ended.
                if (random.NextDouble() <= .5f)
                {
                    Instantiate(lureObject, new Vector3(transform.position.x, 0.0f, transform.position.z), Quaternion.identity);
                }
            }

            if(playDestroySound)
            {

                projectileDestroyedAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
            }

            if(DestroyEffect != null)
            {
                GameObject newEffect = Instantiate(DestroyEffect, transform.position, Quaternion.identity);
                // The effect is not parented to the projectile and removes itself after one
                // second.
                Destroy(newEffect, 1.0f);
            }

           

            Destroy(this.gameObject);
        }
    }
}
