/*
 * Tracks a boss's health. Each hit lowers it, shows floating damage text through a
 * UIWorldSpaceIndicator and raises OnDamage. TakeDamage never raises OnDeath; that only happens
 * when InvokeDeath is called. An optional slider and text show current over starting health every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.Enemies
{
    public class EnemyBossHealth : MonoBehaviour, IDamageable
    {
        public int startHealth;

        public GameObject damageIndicator;
        public Color damageIndicatorColor;
        public Color damageCritIndicatorColor;

        public event System.Action<IDamageable> OnDeath;
        public event System.Action OnDamage;

        /// <summary>
        /// Can go below zero, since damage is not clamped.
        /// </summary>
        private int m_CurrentHealth;

        public Slider debugSlider;
        public Text debugText;

        private void Awake()
        {
            m_CurrentHealth = startHealth;
            // Only set once, so changing startHealth later leaves the slider range as it was.
            if (debugSlider != null)
                debugSlider.maxValue = startHealth;
        }

        private void Update()
        {
            if(debugSlider != null && debugText != null)
            {
                debugSlider.value = m_CurrentHealth;
                debugText.text = string.Format("{0}/{1}", m_CurrentHealth, startHealth);
            }
        }

        public bool IsDead()
        {
            return m_CurrentHealth <= 0;
        }

        public void TakeDamage(int amount, DamageType damageType, bool isCrit)
        {
            if (IsDead()) return;

            // Negative amounts still deal damage; -5 becomes 5.
            amount = Mathf.Abs(amount);
            // For example, 3 health and a 10-point hit leave -7, and the debug text shows
            // "-7/startHealth".
            m_CurrentHealth -= amount;

            if (damageIndicator != null)
            {
                GameObject go = Instantiate(damageIndicator, this.transform.position + Vector3.up, Quaternion.identity);
                // A crit spawns two indicators at the same point: the amount and a "CRIT!" label,
                // both in the crit color.
                if (isCrit)
                {

                    go.GetComponent<UIWorldSpaceIndicator>().SetText("-" + amount,
                        damageCritIndicatorColor, 1f);

                    // Spawn additional CRIT text
                    GameObject goCrit = Instantiate(damageIndicator, this.transform.position + Vector3.up, Quaternion.identity);

                    goCrit.GetComponent<UIWorldSpaceIndicator>().SetText("CRIT!",
                       damageCritIndicatorColor, 1f);
                }
                else
                {
                    go.GetComponent<UIWorldSpaceIndicator>().SetText("-" + amount,
                       damageIndicatorColor, 1f);
                }
            }

            // Raised only for hits that do not kill, so listeners never see a damage event for the
            // killing blow.
            if (!IsDead() && OnDamage != null)
                OnDamage();
        }

        /// <summary>
        /// Since TakeDamage does not raise OnDeath, listeners such as loot drops depend on another
        /// script calling this.
        /// </summary>
        public void InvokeDeath()
        {
            if (OnDeath != null) OnDeath(this);
        }
    }
}
