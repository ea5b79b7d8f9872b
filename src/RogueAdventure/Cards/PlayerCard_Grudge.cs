/*
 * Tracks enemies spawned while the card is active and deals the current session damage to every
 * one of them each time the player is hit. Enemies join the list through the static spawn event
 * and leave it through their own death event, so the list holds spawned enemies that have not yet
 * reported death. Disabling detaches the spawn handler, the damage handler and the per-enemy death
 * handlers.
 */
using System.Collections.Generic;
using RogueAdventure.Enemies;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Grudge : PlayerCard
    {
        /// <summary>
        /// Created on activation, so it is null before that; OnDisable checks for this before
        /// walking it.
        /// </summary>
        private List<IDamageable> m_Damageables;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Grudge;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            m_Damageables = new List<IDamageable>();
            EnemyHealth.OnSpawn += HandleEnemySpawned;

            GetComponent<PlayerHealth>().OnTakeDamage += HandleDamage;
        }

        private void HandleDamage()
        {
            // Walking backwards means that if an enemy's death handler removes it from the list
            // during TakeDamage, the entries not yet visited keep their indices.
            for (int i = m_Damageables.Count - 1; i >= 0; i--)
            {
                if (m_Damageables[i] == null)continue;

                // GetDamage is called once per enemy, so each enemy can get a different roll; the
                // damage is dealt as the projectile type.
                m_Damageables[i].TakeDamage(Singleton<GameMaster>.Instance.CurrentSessionAttributes.GetDamage(), DamageType.Projectile, false);
            }
        }

        private void HandleEnemySpawned(IDamageable obj)
        {
            // The guard stops a repeated spawn event for the same enemy from adding it twice and
            // subscribing its death event twice.
            if (m_Damageables.Contains(obj))return;
            m_Damageables.Add(obj);
            obj.OnDeath += HandleDeath;
        }

        private void HandleDeath(IDamageable obj)
        {
            if (!m_Damageables.Contains(obj))return;
            obj.OnDeath -= HandleDeath;
            m_Damageables.Remove(obj);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EnemyHealth.OnSpawn -= HandleEnemySpawned;
            GetComponent<PlayerHealth>().OnTakeDamage -= HandleDamage;
            if(m_Damageables == null || m_Damageables.Count == 0)return;
            for (int i = 0; i < m_Damageables.Count; i++)
            {
                if (m_Damageables[i] == null) continue;
                m_Damageables[i].OnDeath -= HandleDeath;
            }
        }
    }
}
