/*
 * Records session health at activation and, each time an objective completes, heals a living
 * player by a random amount up to the health lost since then. The static objective event is
 * subscribed on activation and unsubscribed on disable.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Morphine : PlayerCard
    {
        private PlayerHealth m_PlayerHealth;
        private int m_PlayerStartHealth;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Morphine;
        }
        
        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            m_PlayerHealth = GetComponent<PlayerHealth>();
            // This baseline is taken once per activation and is not refreshed by later heals or
            // health gains.
            m_PlayerStartHealth = Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth;
            
            GameEvents.OnObjectiveCompleted += RewardHealthOnObjectiveCompleted;
        }
        
        protected override void OnDisable()
        {
            base.OnDisable();
            
            GameEvents.OnObjectiveCompleted -= RewardHealthOnObjectiveCompleted;
        }

        private void RewardHealthOnObjectiveCompleted()
        {
            // A player at zero health gets no heal.
            if (Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth > 0)
            {
                int amount = m_PlayerStartHealth - Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth;
                if (amount > 0)
                {
                    // Integer Random.Range excludes the top value, so amount + 1 makes the heal 1
                    // to amount inclusive: start 5 and now 2 gives amount 3 and a heal of 1, 2 or
                    // 3.
                    m_PlayerHealth.AddHealth(Random.Range(1, amount + 1));
                }
            }
        }
    }
}
