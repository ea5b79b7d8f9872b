/*
 * Completes the objective when the assigned boss dies, listening to its OnDeath only while
 * enabled; enemyBoss must be assigned before OnEnable runs.
 */
using RogueAdventure.Enemies;
using UnityEngine;

namespace RogueAdventure
{
    public class ObjectiveKillBoss : Objective
    {
        public EnemyBossHealth enemyBoss; 

        private void OnEnable()
        {
            enemyBoss.OnDeath += HandleBossDeath; 
        }

        private void OnDisable()
        {
            enemyBoss.OnDeath -= HandleBossDeath;

        }

        private void HandleBossDeath(IDamageable obj)
        {
            CompleteObjective(); 
        }
    }
}
