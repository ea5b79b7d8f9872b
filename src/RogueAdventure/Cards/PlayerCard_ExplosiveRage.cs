/*
 * Fires a cross of four copies of the player's base projectile each time the player takes damage,
 * and again on a repeating random timer. Activation caches the health component and projectile
 * prefab, subscribes to damage and death, and schedules the first timed burst. The flag
 * m_ExplosionDisabled is set on death and checked by both the damage path and the timer path, so
 * it stops both.
 */
using RogueAdventure.Enemies;
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_ExplosiveRage : PlayerCard
    {
        /// <summary>
        /// Bounds for the float Random.Range that sets each wait before the next timed burst, so
        /// with 5 and 10 every wait falls between 5 and 10 seconds.
        /// </summary>
        public float randomExplodeMin = 5f;
        public float randomExplodeMax = 10f;

        private GameObject m_PlayerProjectile;
        private PlayerHealth m_PlayerHealth;
        private bool m_ExplosionDisabled;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.ExplosiveRage;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();
        }
        
        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            m_PlayerHealth = GetComponent<PlayerHealth>();
            m_PlayerHealth.OnTakeDamage += HandleDamageTaking;
            m_PlayerHealth.OnDeath += HandleDeath;

            // Cleared on each activation, so a card activated again after a death can explode
            // again.
            m_ExplosionDisabled = false;

            m_PlayerProjectile = GetComponent<PlayerAttack>().baseProjectile;

            // Invoke looks the method up by its name string, so renaming RandomExplode leaves the
            // timer calling nothing.
            Invoke("RandomExplode", Random.Range(randomExplodeMin, randomExplodeMax));
        }

        /// <summary>
        /// Setting the flag also ends the timer chain, because RandomExplode returns before it
        /// reschedules.
        /// </summary>
        private void HandleDeath(IDamageable obj)
        {
            m_ExplosionDisabled = true;
            m_PlayerHealth.OnTakeDamage -= HandleDamageTaking;
            m_PlayerHealth.OnDeath -= HandleDeath;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            GetComponent<PlayerHealth>().OnTakeDamage -= HandleDamageTaking;
        }
        
        private void HandleDamageTaking()
        {
            Explode();
        }

        private void RandomExplode()
        {
            // Returning before the Invoke below ends the self-rescheduling loop for good.
            if (m_ExplosionDisabled) return;
            Explode();
            Invoke("RandomExplode", Random.Range(randomExplodeMin, randomExplodeMax));
        }

        private void Explode()
        {
            if (m_ExplosionDisabled) return;
            // All four copies spawn at one point 0.62 units above the player, each facing one of
            // right, left, forward and back, which gives a cross-shaped burst in the horizontal
            // plane.
            Instantiate(m_PlayerProjectile, transform.position + (Vector3.up * 0.62f), Quaternion.LookRotation(Vector3.right, Vector3.up));
            Instantiate(m_PlayerProjectile, transform.position + (Vector3.up * 0.62f), Quaternion.LookRotation(Vector3.left, Vector3.up));
            Instantiate(m_PlayerProjectile, transform.position + (Vector3.up * 0.62f), Quaternion.LookRotation(Vector3.forward, Vector3.up));
            Instantiate(m_PlayerProjectile, transform.position + (Vector3.up * 0.62f), Quaternion.LookRotation(Vector3.back, Vector3.up));
        }
    }
}
