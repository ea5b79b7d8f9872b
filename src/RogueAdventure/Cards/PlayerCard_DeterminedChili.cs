/*
 * Once activated, listens for enemy deaths and, for each one, raises minimum and maximum
 * projectile damage by 1 for 3 seconds through a coroutine. OnDisable unsubscribes and takes back
 * whatever bonuses are still applied.
 */
using System.Collections;
using RogueAdventure.Enemies;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_DeterminedChili : PlayerCard
    {
        /// <summary>
        /// Number of kill bonuses currently added to both damage values, so OnDisable can subtract
        /// them in one step.
        /// </summary>
        private int m_Stacks;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.DeterminedChili;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            EnemyHealth.OnEnemyDeath += HandleEnemyDeath;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            EnemyHealth.OnEnemyDeath -= HandleEnemyDeath;

            if (m_Stacks > 0)
            {
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin -= m_Stacks;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax -= m_Stacks;
                m_Stacks = 0;
            }
        }

        private void HandleEnemyDeath(Vector3 position)
        {
            StartCoroutine(AddDamageForAWhile());
        }

        /// <summary>
        /// Each kill starts its own coroutine, so three kills within 3 seconds give +3, and each
        /// bonus expires on its own.
        /// </summary>
        private IEnumerator AddDamageForAWhile()
        {
            m_Stacks++;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax++;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin++;

            yield return new WaitForSeconds(3f);

            m_Stacks--;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin--;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax--;
        }
    }
}
