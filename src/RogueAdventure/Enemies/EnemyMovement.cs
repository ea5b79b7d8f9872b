/*
 * Base movement strategy for enemies. Each public method forwards to a protected virtual Do* hook,
 * so subclasses change behaviour by overriding hooks while callers keep one API through
 * IEnemyMovement. The base class only keeps a can-move flag, set by Move and cleared by Stop. Its
 * update and direction hooks do nothing, and its current direction is the transform's forward
 * vector.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemyMovement : IEnemyMovement
    {
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        }
        
        protected Transform m_MyTransform;
        /// <summary>
        /// Starts false, so an enemy stays still until Move is called; subclasses read it in their
        /// update step.
        /// </summary>
        protected bool m_CanMove;
        protected float m_MovementSpeed;
        
        public EnemyMovement(Transform myTransform, float movementSpeed)
        {
            m_MyTransform = myTransform;
            m_MovementSpeed = movementSpeed;
        }

        public bool IsMoving()
        {
            return DoIsMoving();
        }

        public void Move()
        {
            DoMove();
        }

        public void Stop()
        {
            DoStop();
        }

        public void UpdateMovement()
        {
            DoUpdateMovement();
        }

        public void ChangeDirection()
        {
            DoChangeDirection();
        }

        public void ChangeDirection(Direction direction)
        {
            DoChangeDirection(direction);
        }

        public void ChangeDirectionToOpposite()
        {
            DoChangeDirectionToOpposite();
        }

        public Vector3 GetCurrentDirection()
        {
            return DoGetCurrentDirection();
        }
        
        protected virtual bool DoIsMoving()
        {
            return m_CanMove;
        }

        protected virtual void DoMove()
        {
            m_CanMove = true;
        }

        protected virtual void DoStop()
        {
            m_CanMove = false;
        }

        /// <summary>
        /// Empty here, so a subclass that does not override it never moves on its own.
        /// </summary>
        protected virtual void DoUpdateMovement()
        {
        }

        protected virtual void DoChangeDirection()
        {
        }
        
        protected virtual void DoChangeDirection(Direction direction)
        {
        }

        protected virtual void DoChangeDirectionToOpposite()
        {
        }

        protected virtual Vector3 DoGetCurrentDirection()
        {
            return m_MyTransform.forward;
        }
    }
}
