/*
 * Holds one stalk's own health and mirrors every hit into the shared PollenatorHealth; Awake
 * enlarges that shared pool by startHealth. Damage numbers, the CRIT label, the death and damage
 * events, collider shutdown and the Beans projectile burst follow the same rules as in
 * PollenatorHealth. TakeFullDamage lets other code kill the stalk outright with World damage.
 */
using DG.Tweening;
using RogueAdventure.Cards;
using NORTEZA.Helpers;
using System;
using UnityEngine;


namespace RogueAdventure.Enemies
{
    public class PollenatorStalkHealth : MonoBehaviour, IDamageable
    {
        public float startHealth;

        public GameObject damageIndicator;
        public Color damageIndicatorColor;
        public Color damageCritIndicatorColor;

        [SerializeField]
        public Vector3 damageIndicatorOffset;

        public PollenatorHealth pollenatorHealth;

        private float m_CurrentHealth;

        private BoxCollider m_DamageCollider;

        public event Action OnDamage;

        public event Action<IDamageable> OnDeath;

        private void Awake()
        {
            m_CurrentHealth = startHealth;
            // Runs in Awake, so for objects present at scene load, the Pollenator's maximum
            // already includes every stalk before any Update draws it.
            pollenatorHealth.IncreaseHealth(startHealth);
            m_DamageCollider = GetComponent<BoxCollider>();
        }

        

        public bool IsDead()
        {
            return m_CurrentHealth <= 0f;
        }

        public void TakeFullDamage()
        {
            // The int cast drops any fraction; for example, 12.7 health becomes a 12-point hit.
            TakeDamage((int)m_CurrentHealth, DamageType.World, false);
        }

        public void TakeDamage(int amount, DamageType damageType, bool isCrit)
        {
            if (IsDead())
                return;

            amount = Math.Abs(amount);

            m_CurrentHealth -= amount;
            // The full hit is forwarded even beyond this stalk's remaining health, so a stalk at 5
            // taking 20 costs the Pollenator 20. The Pollenator spawns its own indicators from
            // this call. Once the stalk is dead, the early return above stops any further
            // forwarding.
            pollenatorHealth.TakeDamage(amount, damageType, isCrit);

            if (damageIndicator != null)
            {
                if (isCrit)
                {
                    var damageInd = Instantiate(damageIndicator, transform.position + damageIndicatorOffset + Vector3.up,
                        Quaternion.identity).GetComponent<UIWorldSpaceIndicator>();
                    damageInd.SetText("-" + amount, damageCritIndicatorColor, 1f);

                    var damageCritInd = Instantiate(damageIndicator, transform.position + damageIndicatorOffset + Vector3.up,
                        Quaternion.identity).GetComponent<UIWorldSpaceIndicator>();
                    damageCritInd.SetText("CRIT!", damageCritIndicatorColor, 1f);
                }
                else
                {
                    var damageInd = Instantiate(damageIndicator, transform.position + damageIndicatorOffset + Vector3.up,
                        Quaternion.identity).GetComponent<UIWorldSpaceIndicator>();
                    damageInd.SetText("-" + amount, damageIndicatorColor, 1f);
                }
            }

            if (IsDead())
            {
                if (OnDeath != null)
                    OnDeath(this);

                // Needs a BoxCollider on this object, fetched in Awake.
                m_DamageCollider.enabled = false;

                if (Cards.CardMaster.Instance.IsCardActivated(Cards.Card.CardType.Beans))
                {
                    GameObject baseProjectile = Singleton<GameMaster>.Instance.CurrentPlayer.GetComponent<PlayerAttack>().baseProjectile;
                    Vector3 pos = transform.position;

                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.right, Vector3.up));
                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.left, Vector3.up));
                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.forward, Vector3.up));
                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.back, Vector3.up));
                }
            }

            else
            {
                // OnDamage fires only for hits that do not kill; the killing hit raises OnDeath
                // instead.
                if (OnDamage != null)
                    OnDamage();
            }
        }
    }
}
