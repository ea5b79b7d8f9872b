/*
 * Checks every frame whether the player is hit; HitsPlayer returns false and the matching branch
 * holds no statements.
 */
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemySpecialAttack_MushroomBeam : MonoBehaviour
    {
        private void Update()
        {
            if (HitsPlayer())
            {
                
            }
        }

        private bool HitsPlayer()
        {
            return false;
        }
    }
}
