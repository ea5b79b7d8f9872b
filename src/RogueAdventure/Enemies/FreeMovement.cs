/*
 * Wandering movement. Every 3 to 6 seconds the enemy picks a random horizontal direction, turns
 * smoothly toward it and sets its Rigidbody velocity along it while a short ray finds no wall or
 * obstacle ahead. When the way is blocked, the direction is cleared and a new one is tried on the
 * next update.
 */
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class FreeMovement : EnemyMovement
    {
        /// <summary>
        /// Covers the World_Walls and World_Obstacles layers; it is built once per instance when
        /// the object is created.
        /// </summary>
        LayerMask m_CollisionMask = 1 << LayerMask.NameToLayer("World_Walls") | 1 << LayerMask.NameToLayer("World_Obstacles");

        Rigidbody m_MyRigidbody;
        
        Vector3 m_CurrentDirection;
        float m_RandomTime;

        public FreeMovement(Transform myTransform, Rigidbody myRigidbody, float movementSpeed) : base(myTransform, movementSpeed)
        {
            m_MyRigidbody = myRigidbody;
        }

        protected override void DoUpdateMovement()
        {
            // The timer keeps running while stopped, so the direction also changes during a stun.
            if (m_RandomTime <= 0f)
            {
                UpdateDirection();
            }
            else
            {
                m_RandomTime -= Time.deltaTime;
            }

            if (!m_CanMove)
            {
                // Velocity is zeroed every frame while stopped so momentum does not carry the
                // enemy along.
                m_MyRigidbody.velocity = Vector3.zero;
                return;
            }
            
            if (m_CurrentDirection == Vector3.zero)
            {
                UpdateDirection();
            }
            
            // Still zero means the random pick was blocked too; the frame ends with no rotation or
            // velocity change, which also keeps LookRotation from receiving a zero vector.
            if (m_CurrentDirection == Vector3.zero)
            {
                return;
            }
            
            m_MyTransform.rotation = Quaternion.Lerp(Quaternion.LookRotation(m_MyTransform.forward, Vector3.up), Quaternion.LookRotation(m_CurrentDirection, Vector3.up), 10f * Time.deltaTime);

            if (IsDirectionWalkable(m_CurrentDirection))
            {
                m_MyRigidbody.velocity = m_CurrentDirection * m_MovementSpeed;
            }
            else
            {
                m_CurrentDirection = Vector3.zero;
            }
        }

        void UpdateDirection()
        {
            m_RandomTime = Random.Range(3f, 6f);
            m_CurrentDirection = GetRandomDirection();
        }

        Vector3 GetRandomDirection()
        {
            Vector3 randomDir = Random.insideUnitCircle;
            // A point inside the unit circle is mapped onto the XZ plane so the direction stays
            // flat: (0.3, -0.4) becomes (0.6, 0, -0.8) after normalizing.
            Vector3 normal = new Vector3(m_MyTransform.position.x + randomDir.x, m_MyTransform.position.y, m_MyTransform.position.z + randomDir.y) - m_MyTransform.position;
            normal.Normalize();

            if (IsDirectionWalkable(normal))
            {
                return normal;
            }

            return Vector3.zero;
        }

        bool IsDirectionWalkable(Vector3 direction)
        {
            // Casts 2 units from 0.2 above the pivot; any hit on the mask within that range counts
            // as blocked.
            if (Physics.Raycast(new Ray(m_MyTransform.position + Vector3.up*0.2f, direction), 2f, m_CollisionMask))
            {
                Debug.DrawRay(m_MyTransform.position + Vector3.up*0.2f, m_CurrentDirection, Color.red, 2f);
                return false;
            }

            return true;
        }
    }
}
