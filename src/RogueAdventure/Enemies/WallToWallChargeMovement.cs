/*
 * Moves an enemy in straight lines along the four world axes until a wall or obstacle is close
 * ahead, then picks a new open axis at random. When the player lines up with an axis and is in
 * clear sight, it turns that way and charges at a higher speed. DoUpdateMovement runs each tick:
 * it picks a direction if the current one is zero, eases the rotation toward it and looks for a
 * charge. Then it either sets the rigidbody velocity, or on a wall hit clears the direction and
 * the charge flag. A zero m_CurrentDirection is the shared signal to choose again.
 */
using System.Collections.Generic;
using UnityEngine;
using Helpers = NORTEZA.Helpers;

namespace RogueAdventure.Enemies {
    public class WallToWallChargeMovement : EnemyMovement {

        Rigidbody m_MyRigidbody;
        /// <summary>
        /// The four axis directions in the horizontal plane, each of length 1, so the velocity
        /// magnitude equals the speed it is multiplied by.
        /// </summary>
        List<Vector3> m_AvailableDirections;
        Vector3 m_CurrentDirection;
        float m_CollisionRange;
        /// <summary>
        /// Dot-product threshold for lining up with an axis: 0.99 lets the player be up to about 8
        /// degrees off that axis.
        /// </summary>
        float m_DotRange;
        float m_ChargeSpeed;
        /// <summary>
        /// True from the moment a charge starts until the wall check ends it; while set, no new
        /// charge is looked for and charge speed is used.
        /// </summary>
        bool m_IsCharging;
        LayerMask m_CollisionMask;

        public WallToWallChargeMovement(
            Transform myTransform,
            Rigidbody myRigidbody,
            float movementSpeed,
            float chargeSpeed) : base(myTransform, movementSpeed) {

            List<Vector3> dirs = new List<Vector3>();
            dirs.Add(new Vector3(0, 0, 1));
            dirs.Add(new Vector3(0, 0, -1));
            dirs.Add(new Vector3(1, 0, 0));
            dirs.Add(new Vector3(-1, 0, 0));
            m_AvailableDirections = dirs;

            m_CollisionRange = 1.5f;
            m_DotRange = 0.99f;
            // Bitmask of the two wall layers, used by the wall check and the open-direction probe.
            m_CollisionMask = (1 << LayerMask.NameToLayer("World_Walls")) | (1 << LayerMask.NameToLayer("World_Obstacles"));
            m_ChargeSpeed = chargeSpeed;

            m_MyRigidbody = myRigidbody;
        }

        protected override void DoStop() {
            base.DoStop();
            m_MyRigidbody.velocity = Vector3.zero;
        }

        protected override void DoUpdateMovement() {
            // Returning here leaves the rigidbody's current velocity as it is; DoStop is what
            // zeroes it.
            if (!m_CanMove) {
                return;
            }

            if (m_CurrentDirection == Vector3.zero) {
                m_CurrentDirection = GetRandomValidDirection();
            }

            // Still zero means all four directions were blocked, so nothing moves this tick and
            // the next tick tries again.
            if (m_CurrentDirection == Vector3.zero) {
                return;
            }

            // Eases toward the travel direction by 10 times the frame time per tick, so the turn
            // is spread over several frames while the velocity already points the new way.
            m_MyTransform.rotation = Quaternion.Lerp(
                Quaternion.LookRotation(m_MyTransform.forward, Vector3.up),
                Quaternion.LookRotation(m_CurrentDirection, Vector3.up),
               10 * Time.deltaTime);

            // Runs before the wall test so a newly chosen charge direction is checked for walls in
            // the same tick.
            if (!m_IsCharging) {
                CheckForCharge();
            }

            if (!IsHittingWall()) {
                if (m_IsCharging) {
                    m_MyRigidbody.velocity = m_CurrentDirection * m_ChargeSpeed;
                } else {
                    m_MyRigidbody.velocity = m_CurrentDirection * m_MovementSpeed;
                }
            } else {
                // Ending the charge and zeroing the direction makes the next tick pick a random
                // open direction.
                m_IsCharging = false;
                m_CurrentDirection = Vector3.zero;
            }

        }

        protected override Vector3 DoGetCurrentDirection() {
            return m_CurrentDirection;
        }

        protected override void DoChangeDirection() {
            m_CurrentDirection = GetRandomValidDirection();
            m_MyTransform.forward = m_CurrentDirection;
        }

        /// <summary>
        /// Only sets the direction; unlike the parameterless overload it leaves forward alone, so
        /// the body turns gradually in DoUpdateMovement.
        /// </summary>
        protected override void DoChangeDirection(Direction direction) {
            switch (direction) {
                case Direction.Up:
                    m_CurrentDirection = new Vector3(0, 0, 1);
                    break;
                case Direction.Down:
                    m_CurrentDirection = new Vector3(0, 0, -1);
                    break;
                case Direction.Left:
                    m_CurrentDirection = new Vector3(-1, 0, 0);
                    break;
                case Direction.Right:
                    m_CurrentDirection = new Vector3(1, 0, 0);
                    break;
                default:
                    break;
            }
        }


        protected override void DoChangeDirectionToOpposite() {
            // Reverses without checking walls; a wall behind is caught by the next wall test.
            m_CurrentDirection *= -1f ;
            m_MyTransform.forward = m_CurrentDirection;
        }

        private bool IsHittingWall() {

            // Casts one ray from 0.2 above the pivot, reaching 1.5 units along the travel
            // direction.
            if (Physics.Raycast(new Ray(m_MyTransform.position + (Vector3.up * 0.2f), m_CurrentDirection), m_CollisionRange, (int)m_CollisionMask)) {
                Debug.DrawRay(m_MyTransform.position + (Vector3.up * 0.2f), m_CurrentDirection, Color.red, 3);
                return true;
            }

            return false;
        }

        private void CheckForCharge() {
            if (m_IsCharging) {
                return;
            }

            var player = Helpers.Singleton<GameMaster>.Instance.CurrentPlayer;
            var targetPos = player.transform.position;
            Vector3 direction = (targetPos - m_MyTransform.position).normalized;

            // Axes are tried in the order right, left, forward, back, and the first one that lines
            // up with the player and has clear sight wins. For example, a player offset of (10, 0,
            // 1) normalizes to about (0.995, 0, 0.0995), whose dot with right is about 0.995, so a
            // charge right starts if nothing blocks.
            if (Vector3.Dot(direction, Vector3.right) > m_DotRange && !IsPlayerBehindWall(direction)) {
                ChangeDirection(Direction.Right);
                m_IsCharging = true;
                return;
            } else if (Vector3.Dot(direction, Vector3.left) > m_DotRange && !IsPlayerBehindWall(direction)) {
                ChangeDirection(Direction.Left);
                m_IsCharging = true;
                return;
            } else if (Vector3.Dot(direction, Vector3.forward) > m_DotRange && !IsPlayerBehindWall(direction)) {
                ChangeDirection(Direction.Up);
                m_IsCharging = true;
                return;
            } else if (Vector3.Dot(direction, Vector3.back) > m_DotRange && !IsPlayerBehindWall(direction)) {
                ChangeDirection(Direction.Down);
                m_IsCharging = true;
                return;
            } else {
                return;
            }
        }

        private bool IsPlayerBehindWall(Vector3 targetDirection) {
            RaycastHit checkCollider;
            // Casts a ray from 0.5 above the pivot up to 100 units, hitting walls, obstacles and
            // the player layer; the first hit decides.
            if (Physics.Raycast(new Ray(m_MyTransform.position + Vector3.up * 0.5f, targetDirection), out checkCollider, 100f,
                (1 << LayerMask.NameToLayer("World_Walls")) | (1 << LayerMask.NameToLayer("World_Obstacles")) | (1 << LayerMask.NameToLayer("Player")))) {
                Debug.DrawLine(m_MyTransform.position + Vector3.up * 0.5f, checkCollider.point, Color.red, 5);

                // Only a first hit tagged Player counts as clear; any other hit, or no hit at all,
                // counts as blocked.
                if (checkCollider.collider.tag == "Player") {
                    return false;
                } else {
                    return true;
                }

            } else {
                return true;
            }
        }

        private Vector3 GetRandomValidDirection() {
            var validDirections = UpdateValidDirections();
            if (validDirections.Count == 0) {
                Debug.LogWarning("ENEMY CORNERED, CANT MOVE");
                return Vector3.zero;
            } else {
                // The int overload of Random.Range excludes the upper bound, so every index of the
                // list can be chosen.
                return validDirections[UnityEngine.Random.Range(0, validDirections.Count)];
            }
        }

        private List<Vector3> UpdateValidDirections() {
            List<Vector3> validDirections = new List<Vector3>();
            for (int i = 0; i < m_AvailableDirections.Count; i++) {
                RaycastHit checkCollider;
                var position = m_MyTransform.position + Vector3.up * 0.5f;
                // This probe starts at pivot height, not at the raised origin of the wall check,
                // and a direction is open only when nothing lies within 1.5 units.
                if (Physics.Raycast(new Ray(m_MyTransform.position, m_AvailableDirections[i]), out checkCollider, m_CollisionRange, (int)m_CollisionMask)) {
                    continue;
                }

                validDirections.Add(m_AvailableDirections[i]);
            }
            return validDirections;
        }
    }
}
