/*
 * Never-moving strategy: the base update hook does nothing, and speed defaults to 0.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class StaticMovement : EnemyMovement
    {
        public StaticMovement(Transform myTransform, float movementSpeed = 0f) : base(myTransform, movementSpeed)
        {
        }
    }
}
