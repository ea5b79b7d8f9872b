/*
 * Completes the objective once every EnemyHealth present at Start has died: each one's OnDeath is
 * subscribed and counted, and each death lowers the count until it reaches zero.
 */
using RogueAdventure.Enemies;
using UnityEngine;

namespace RogueAdventure
{
    public class ObjectiveClearAlive : Objective
    {
        private int m_ObjectiveToKill; 

        private void Start()
        {
            EnemyHealth[] enemies = FindObjectsOfType(typeof (EnemyHealth)) as EnemyHealth[];
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].OnDeath += CheckIfAllDead;
                m_ObjectiveToKill++; 
            }
        }

        private void CheckIfAllDead(IDamageable obj)
        {
            m_ObjectiveToKill--; 
            if(m_ObjectiveToKill <= 0 )
                 CompleteObjective();
        }
    }
}
