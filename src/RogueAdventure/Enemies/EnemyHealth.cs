/*
 * Tracks an enemy's hit points and reacts to hits. TakeDamage subtracts the absolute damage and
 * spawns floating damage text from a prefab. It then either raises OnDamage and plays a damage
 * trigger, or runs the death sequence. Death raises the static OnEnemyDeath with the position and
 * the instance OnDeath, fires four projectiles when the Beans card is active, and destroys the
 * object. The static OnSpawn tells listeners about each enemy from Start.
 */
using System;
using RogueAdventure.Cards;
using UnityEngine;
using NORTEZA.Helpers;

namespace RogueAdventure.Enemies
{
    public class EnemyHealth : MonoBehaviour, IDamageable {

        public static event Action<IDamageable> OnSpawn;
        public event Action<IDamageable> OnDeath;
        public event Action OnDamage;
        public static event Action<Vector3> OnEnemyDeath;
        
        
        public int health;

        public GameObject damageIndicator;
        public Color damageIndicatorColor;
        public Color damageCritIndicatorColor;

        bool m_IsDead;

        Animator m_Anim;

        void Awake()
        {
            m_Anim = GetComponent<Animator>();
        }
        
        void Start()
        {
            OnSpawn?.Invoke(this);
        }
    
        public bool IsDead()
        {
            return m_IsDead;
        }

        public void TakeDamage(int amount, DamageType damageType, bool isCrit)
        {
            // Once dead, further hits are ignored, so the death events fire at most once per
            // instance even if more hits arrive before Destroy takes effect.
            if (m_IsDead)
                return;

            // Negative amounts are made positive so damage can never heal: both -5 and 5 remove 5
            // health.
            amount = Mathf.Abs(amount);
            health -= amount;

            // Hits with DamageType.None still reduce health but show no text.
            if (damageIndicator != null && damageType != DamageType.None)
            {
                var generatedText = Instantiate(damageIndicator, transform.position + Vector3.up, Quaternion.identity);
                // A critical hit spawns two indicator objects at the same spot, one with the
                // amount and one with the crit label, both in the crit colour.
                if (isCrit)
                {
                    generatedText.GetComponent<UIWorldSpaceIndicator>().SetText("-" + amount, damageCritIndicatorColor, 1.0f);
                    var crittext = Instantiate(damageIndicator, transform.position + Vector3.up, Quaternion.identity);
                    crittext.GetComponent<UIWorldSpaceIndicator>().SetText("CRIT!", damageCritIndicatorColor, 1.0f);
                }
                else
                {
                    generatedText.GetComponent<UIWorldSpaceIndicator>().SetText("-" + amount, damageIndicatorColor, 1.0f);
                }
            }
            
            if (health <= 0)
            {
                m_IsDead = true;
                OnEnemyDeath?.Invoke(transform.position);
                OnDeath?.Invoke(this);
                // With the Beans card active, four copies of the player's base projectile are
                // spawned one unit above the enemy, facing right, left, forward and back.
                if (CardMaster.Instance.IsCardActivated(Card.CardType.Beans))
                {
                    var baseProjectile = Singleton<GameMaster>.Instance.CurrentPlayer.GetComponent<PlayerAttack>().baseProjectile;
                    var pos = transform.position;
                    Instantiate(baseProjectile, pos + Vector3.up ,Quaternion.LookRotation(Vector3.right, Vector3.up));
                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.left, Vector3.up));
                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.forward, Vector3.up));
                    Instantiate(baseProjectile, pos + Vector3.up, Quaternion.LookRotation(Vector3.back, Vector3.up));
                }
                Destroy(gameObject);
                
            }
            else
            {
                // OnDamage, and with it any hit flash, fires only on non-lethal hits; the
                // takedamage trigger is skipped when there is no Animator.
                OnDamage?.Invoke();
                
                if (m_Anim != null)
                    m_Anim.SetTrigger("takedamage");
            }
            
        }
        

    }
}
