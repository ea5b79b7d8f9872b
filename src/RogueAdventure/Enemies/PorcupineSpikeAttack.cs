/*
 * Fires a projectile when a raycast along the porcupine's current movement direction reaches the
 * player. Each attack stops and reverses movement and holds it for 0.5 s plus attackDelay. After
 * attackDelay it triggers the animation and spawns the projectile at projectileTrans.
 * m_IsAttacking blocks new attacks only during that delay.
 */
using NORTEZA.Helpers;
using System.Collections;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class PorcupineSpikeAttack : MonoBehaviour
    {
        public float attackDelay;

        public GameObject projectile;
        public Transform projectileTrans;

        public LayerMask raycastMask;

        public float raycastDistance;

        private Animator m_Anim;

        private bool m_IsAttacking;

        private EnemyMovementBehaviour m_Movement;

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
            m_Movement = GetComponent<EnemyMovementBehaviour>();
        }

        private void Update()
        {
            if (Singleton<GameMaster>.Instance.CurrentPlayer.transform == null)
                return;

            if (m_IsAttacking)
                return;

            if (CanSeeTarget())
            {
                StartCoroutine(Attack());
            }
        }

        private bool CanSeeTarget()
        {
            if (IsPlayerBehindWall(m_Movement.CurrentMovement.GetCurrentDirection()))
            {
                return false;
            }

            return true;
        }

        private bool IsPlayerBehindWall(Vector3 targetDirection)
        {
            RaycastHit hit;
            // The ray starts half a unit above the pivot. Only a first hit tagged Player counts as
            // clear, so a ray that hits nothing within raycastDistance also reads as blocked.
            if (Physics.Raycast(new Ray(transform.position + Vector3.up * 0.5f, targetDirection), out hit, raycastDistance, raycastMask))
            {
                Debug.DrawLine(transform.position + Vector3.up * 0.5f, hit.point, Color.cyan, 5f);
                if (hit.collider.tag == "Player")
                    return false;

                return true;
            }


            return true;
        }

        private IEnumerator Attack()
        {
            m_IsAttacking = true;

            m_Movement.CurrentMovement.Stop();
            m_Movement.CurrentMovement.ChangeDirectionToOpposite();
            // Movement stays halted 0.5 s longer than the wait, so the porcupine is still stopped
            // when the projectile spawns; for example, attackDelay 1 halts it for 1.5 s.
            m_Movement.StopMovement(0.5f + attackDelay);

            yield return new WaitForSeconds(attackDelay);

            m_Anim.SetTrigger("attack");
            Instantiate(projectile, projectileTrans.position, projectileTrans.rotation);

            m_IsAttacking = false;
        }
    }
}
