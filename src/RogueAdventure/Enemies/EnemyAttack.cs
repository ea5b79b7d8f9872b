/*
 * A base melee attack that the enemy attack types extend. The public Attack, CanAttack and
 * UpdateAttack methods only forward to protected virtual methods, which subclasses override. The
 * defaults never allow an attack and complete at once.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemyAttack : IEnemyAttack
    {
        protected Transform m_MyTransform;
        protected IEnemyMovement m_MyMovement;
        protected Animator m_MyAnim;

        public EnemyAttack(Transform myTransform, IEnemyMovement myMovement, Animator myAnim)
        {
            m_MyTransform = myTransform;
            m_MyMovement = myMovement;
            m_MyAnim = myAnim;
        }

        public void Attack(System.Action<bool> attackCompleted)
        {
            DoAttack(attackCompleted);
        }

        public bool CanAttack(Transform target)
        {
            return DoCanAttack(target);
        }

        public void UpdateAttack()
        {
            DoUpdateAttack();
        }

        /// <summary>
        /// The default completes immediately with success, so a caller waiting on the callback is
        /// never left hanging.
        /// </summary>
        protected virtual void DoAttack(System.Action<bool> attackCompleted)
        {
            if (attackCompleted != null)
                attackCompleted(true);
        }

        /// <summary>
        /// Returning false means a subclass must override this before the attack can ever be
        /// chosen.
        /// </summary>
        protected virtual bool DoCanAttack(Transform target)
        {
            return false;
        }

        protected virtual void DoUpdateAttack()
        {
        }
    }
}
