/*
 * A turret-style enemy that fires only along the four world axes. Each frame it checks whether the
 * player lies within a narrow cone around +X, -X, +Z or -Z with nothing in the way. If so, it
 * turns toward that axis and runs an attack coroutine: wait, play the attack trigger three times,
 * spawn one projectile, then cool down. m_IsAttacking keeps a second attack from starting before
 * the coroutine ends.
 */
using System.Collections;
using UnityEngine;
using NORTEZA.Helpers;

namespace RogueAdventure.Enemies
{
    public class AttackProjectile : MonoBehaviour
    {
        public float attackDelay;
        public float timeBetweenAttacks;
        public GameObject projectile;
        public Transform projectileTrans;
        public LayerMask raycastMask;

        private bool m_IsAttacking;
        private Animator m_Anim;

        /// <summary>
        /// The dot product of unit vectors is a cosine, so 0.95 lets the player be about 18 degrees
        /// off an axis.
        /// </summary>
        private float dotRange = 0.95f;
        /// <summary>
        /// Stays zero until the player is first seen, and no turning happens before then. After
        /// that it keeps the last chosen axis.
        /// </summary>
        private Vector3 targetForward = Vector3.zero;

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
        }

        private void Update()
        {
            if (Singleton<GameMaster>.Instance.CurrentPlayer.transform == null)
                return;

            if (targetForward != Vector3.zero)
            {
                // Turning continues during an attack, so the enemy keeps swinging toward the
                // chosen axis during the wind-up and before the projectile spawns.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetForward, Vector3.up), 15 * Time.deltaTime);
            }

            if (m_IsAttacking)
                return;

            // Only reached when no attack is running, so the coroutine is never started twice at
            // once.
            if (CanSeeTarget())
            {
                StartCoroutine(Attack());
            }
        }

        /// <summary>
        /// Besides returning the result, this sets targetForward as a side effect. The axes are
        /// tested in order +X, -X, +Z, -Z. A direction with a large vertical part can fail all
        /// four.
        /// </summary>
        private bool CanSeeTarget()
        {
            Vector3 player = Singleton<GameMaster>.Instance.CurrentPlayer.transform.position;
            Vector3 direction = (player - transform.position).normalized;

            // Valid For Right: Pos X
            if (Vector3.Dot(direction, Vector3.right) > dotRange)
            {
                if (IsPlayerBehindWall(direction))
                    return false;

                targetForward = Vector3.right;
                return true;
            }

            // Valid For Left: Neg X
            if (Vector3.Dot(direction, Vector3.left) > dotRange)
            {
                if (IsPlayerBehindWall(direction))
                    return false;

                targetForward = Vector3.left;
                return true;
            }

            // Valid For Up: Pos Z
            if (Vector3.Dot(direction, Vector3.forward) > dotRange)
            {
                if (IsPlayerBehindWall(direction))
                    return false;

                targetForward = Vector3.forward;
                return true;
            }

            // Valid For Down: Neg Z
            if (Vector3.Dot(direction, Vector3.back) > dotRange)
            {
                if (IsPlayerBehindWall(direction))
                    return false;

                targetForward = Vector3.back;
                return true;
            }

            return false;
        }

        private bool IsPlayerBehindWall(Vector3 targetDirection)
        {
            RaycastHit hit;
            // The ray starts half a unit above the pivot, reaches 100 units and only hits
            // raycastMask layers. The mask must therefore include the player's layer.
            if (Physics.Raycast(new Ray(transform.position + Vector3.up * 0.5f, targetDirection), out hit, 100, (int)raycastMask))
            {
                Debug.DrawLine(transform.position + Vector3.up * 0.5f, hit.point, Color.red, 5f);

                // The player counts as visible only if the first collider hit is tagged Player.
                // Both a missed ray and any other hit count as blocked.
                if (hit.collider.tag == "Player")
                    return false;

                return true;
            }

            return true;
        }

        /// <summary>
        /// The total cycle is attackDelay + 0.45 s + timeBetweenAttacks. For example, 0.5 and 2
        /// give a new attack no sooner than 2.95 s after the last one started.
        /// </summary>
        private IEnumerator Attack()
        {
            m_IsAttacking = true;

            yield return new WaitForSeconds(attackDelay);

            for (int i = 0; i < 3; i++)
            {
                m_Anim.SetTrigger("attack");

                yield return new WaitForSeconds(0.15f);
            }


            // The projectile spawns with projectileTrans's current rotation, which depends on how
            // far the turn toward targetForward has got.
            Instantiate(projectile, projectileTrans.position, projectileTrans.rotation);


            yield return new WaitForSeconds(timeBetweenAttacks);
            m_IsAttacking = false;
        }
    }
}
