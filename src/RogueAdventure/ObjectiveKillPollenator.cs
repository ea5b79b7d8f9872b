/*
 * Completes the objective when the assigned PollenatorHealth raises OnDeath, listening only while
 * this component is enabled.
 */
using UnityEngine;

namespace RogueAdventure
{
	public class ObjectiveKillPollenator : Objective
    {
        public Enemies.PollenatorHealth enemyBoss;

		private void OnEnable()
        {		
			enemyBoss.OnDeath += HandleBossDeath;
		}

        void OnDisable()
        {
            enemyBoss.OnDeath -= HandleBossDeath;
        }

        private void HandleBossDeath (IDamageable obj)
        {
			CompleteObjective();
		}
	}	
}
