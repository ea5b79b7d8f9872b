/*
 * Gives visual feedback for an enemy. When the EnemyHealth on the same object reports damage or
 * death, it spawns a timed effect. When Aim is called, it briefly turns the renderer's outline to
 * the aimed color. An aimed highlight lasts 0.5 s and then switches back to the default color.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    /// <summary>
    /// Plays effects when receiving an event from THIS game object
    /// Events should reference this game object
    /// </summary>
    public class EnemyEffects : MonoBehaviour, IAimable
    {
        public GameObject takeDamageEffect;
        public float takeDamageEffectDestroyTime;
        public Vector3 takeDamageOffset;

        public GameObject deathEffect;
        public float deathEffectDestroyTime;
        public Vector3 deathOffset;

        public Renderer characterRenderer;
        public Color defaultOutlineColor;
        public Color aimedOutlineColor;

        private EnemyHealth m_EnemyHealth;
        /// <summary>
        /// While true, every Aim call is ignored until SetOutlineToDefault clears it.
        /// </summary>
        private bool m_AimedOutline;

        private void Awake()
        {
            // OnEnable uses this reference, and Unity runs Awake first on the same component, so
            // it is set in time.
            m_EnemyHealth = GetComponent<EnemyHealth>();
        }

        private void OnEnable()
        {
            m_EnemyHealth.OnDamage += HandleDamage;
            m_EnemyHealth.OnDeath += HandleDeath;
        }

        private void OnDisable()
        {
            m_EnemyHealth.OnDamage -= HandleDamage;
            m_EnemyHealth.OnDeath -= HandleDeath;
        }

        /// <summary>
        /// Repeated Aim(true) calls during the 0.5 s window do not extend it. An Aim(false) during
        /// the window is ignored too.
        /// </summary>
        public void Aim(bool aimed)
        {
            // return if already aimed
            if (m_AimedOutline)
                return;

            if (aimed)
            {
                m_AimedOutline = true;

                // Renderer.material gives this renderer its own material instance, so only this
                // enemy changes. The shader must expose _OutlineColor.
                characterRenderer.material.SetColor("_OutlineColor", aimedOutlineColor);
                Invoke("SetOutlineToDefault", 0.5f);
            }
            else
            {
                characterRenderer.material.SetColor("_OutlineColor", defaultOutlineColor);
            }
        }

        private void SetOutlineToDefault()
        {
            // The flag is cleared before Aim(false) is called, otherwise the guard at the top of
            // Aim would stop the reset.
            m_AimedOutline = false;
            Aim(false);
        }

        private void HandleDeath(IDamageable obj)
        {
            if (deathEffect != null)
            {
                // Spawned at a world position with no rotation or parent, so the effect stays
                // where the enemy died and destroys itself after deathEffectDestroyTime.
                Object.Destroy(Instantiate(deathEffect, transform.position + deathOffset, Quaternion.identity), deathEffectDestroyTime);
            }
        }

        private void HandleDamage()
        {
            if (takeDamageEffect != null)
            {
                // Same as the death effect, but with its own offset and lifetime, and fired only
                // for hits that did not kill.
                Object.Destroy(Instantiate(takeDamageEffect, transform.position + takeDamageOffset, Quaternion.identity), takeDamageEffectDestroyTime);
            }
        }
    }
}
