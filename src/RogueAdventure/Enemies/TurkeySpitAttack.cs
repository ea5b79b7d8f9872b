/*
 * Stops and spits at the player when the player is within attackDistance and in line of sight;
 * otherwise it keeps the enemy moving. A cooldown of attackSpeed seconds paces the attacks, and it
 * is already full at spawn. While the player is visible or an attack is running, the turkey turns
 * smoothly toward the player's last seen transform. AnimationEvent_Spit spawns the projectile from
 * projectileTrans.
 */
using UnityEngine;
using System.Collections;

using NORTEZA.Helpers;

namespace RogueAdventure.Enemies
{
    public class TurkeySpitAttack : MonoBehaviour
    {
        public LayerMask collisionLayer;

        public float attackDistance;
        public float attackSpeed;

        public GameObject projectile;
        public Transform projectileTrans;

        private float m_CurrentAttackTime;

        private Animator m_Anim;

        private EnemyMovementBehaviour m_Movement;

        private Transform m_TargetTransform;

        private bool m_IsAttacking;

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
            m_Movement = GetComponent<EnemyMovementBehaviour>();

            m_CurrentAttackTime = attackSpeed;
        }

        private void Update()
        {
            if (m_CurrentAttackTime > 0)
                m_CurrentAttackTime -= Time.deltaTime;

            if (CanSeeTarget() || m_IsAttacking)
            {
                m_Movement.StopMovement();

                if (m_TargetTransform != null)
                {
                    // Lerping by 5 times deltaTime eases the rotation: at 60 fps, each frame
                    // closes about 8% of the remaining angle.
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation((m_TargetTransform.position - transform.position).normalized, Vector3.up), 5f * Time.deltaTime);
                }

                // The cooldown keeps counting down while the player is out of sight, so a turkey
                // that has waited long enough spits as soon as it sees the player.
                if (m_CurrentAttackTime <= 0)
                {
                    m_CurrentAttackTime = attackSpeed;
                    StartCoroutine(AttackRoutine());
                }
            }
            else
            {
                m_Movement.Move();
            }
        }

        private IEnumerator AttackRoutine()
        {
            m_IsAttacking = true;

            m_Anim.SetTrigger("attack");

            yield return new WaitForSeconds(1.1f);

            // Clearing the target after 1.1 s stops the turning until CanSeeTarget finds the
            // player again.
            m_TargetTransform = null;

            m_IsAttacking = false;
        }

        private bool CanSeeTarget()
        {
            

            Vector3 target = Singleton<GameMaster>.Instance.CurrentPlayer.transform.position;

            if ((target - transform.position).magnitude <= attackDistance)
            {
                RaycastHit hit;
                // Distance is measured from the pivot, but the ray is cast from half a unit up and
                // must hit a Player-tagged collider first on collisionLayer, so walls in that mask
                // block the shot.
                if (Physics.Raycast(new Ray(transform.position + Vector3.up * 0.5f, (target - transform.position).normalized), out hit, 100f, collisionLayer))
                {
                    Debug.DrawLine(transform.position + Vector3.up * 0.5f, hit.point, Color.red, 5f);
                    if (hit.collider.tag == "Player")
                    {
                        m_TargetTransform = hit.collider.transform;
                        return true;
                    }

                    return false;
                }
            }

            return false;

        }

        public void AnimationEvent_Spit()
        {
            if (projectile != null)
                Instantiate(projectile, projectileTrans.position, projectileTrans.rotation);
        }
    }
}
