/*
 * A melee attack for enemies that triggers an attack animation and reports completion after a
 * fixed delay. It accepts a target anywhere roughly in front of the enemy.
 */
using System.Collections;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    /// <summary>
    /// A plain class, not a component, so it borrows a MonoBehaviour to run its coroutine.
    /// </summary>
    public class AttackEnemyFront : EnemyAttack
    {
        private float m_AttackCompletionTime;
        private MonoBehaviour m_MyBehaviour;


        public AttackEnemyFront(Transform myTransform, IEnemyMovement myMovement, Animator myAnim, MonoBehaviour myBehaviour, float attackCompletionTime) : base(myTransform, myMovement, myAnim)
        {
            m_AttackCompletionTime = attackCompletionTime;
            m_MyBehaviour = myBehaviour;
        }

        protected override void DoAttack(System.Action<bool> attackCompleted)
        {
            m_MyAnim.SetTrigger("attack");

            // The callback runs after m_AttackCompletionTime seconds whatever the animation does,
            // and always reports true.
            m_MyBehaviour.StartCoroutine(DelayedCallback(attackCompleted, m_AttackCompletionTime));
        }

        IEnumerator DelayedCallback(System.Action<bool> callback, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (callback != null)
                callback(true);
        }

        /// <summary>
        /// The direction to the target is normalised, so only the angle counts: a target within
        /// 60 degrees of forward is accepted at any distance.
        /// </summary>
        protected override bool DoCanAttack(Transform target)
        {
            // Attack if dot just a bit forward
            if (Vector3.Dot(m_MyTransform.forward, (target.position - m_MyTransform.position).normalized) > 0.5f)
                return true;

            return false;
        }

        protected override void DoUpdateAttack()
        {
            base.DoUpdateAttack();
        }
    }
}
