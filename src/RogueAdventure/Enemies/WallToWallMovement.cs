/*
 * Moves an enemy along the four world axes until a wall or obstacle lies within 1.5 units ahead,
 * then picks another open axis at random. DoUpdateMovement picks a direction when
 * m_CurrentDirection is zero, eases the rotation toward it and sets the rigidbody velocity. A wall
 * hit resets the direction to zero so the next tick chooses again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RogueAdventure.Enemies {
	public class WallToWallMovement : EnemyMovement {

		Rigidbody m_MyRigidbody;
		List<Vector3> m_AvailableDirections;
		Vector3 m_CurrentDirection;
		float m_CollisionRange;
		LayerMask m_CollisionMask;

		public WallToWallMovement(
			Transform myTransform,
			Rigidbody myRigidbody,
			float movementSpeed) : base(myTransform, movementSpeed) {

			List<Vector3> dirs = new List<Vector3>();
			dirs.Add(new Vector3(0, 0, 1));
			dirs.Add(new Vector3(0, 0, -1));
			dirs.Add(new Vector3(1, 0, 0));
			dirs.Add(new Vector3(-1, 0, 0));
			m_AvailableDirections = dirs;

			m_CollisionRange = 1.5f;
			m_CollisionMask = (1 << LayerMask.NameToLayer("World_Walls")) | (1 << LayerMask.NameToLayer("World_Obstacles"));

			m_MyRigidbody = myRigidbody;
		}

		protected override void DoStop() {
			base.DoStop();
			m_MyRigidbody.velocity = Vector3.zero;
		}

		protected override void DoUpdateMovement() {
			// While movement is disabled nothing changes here, including velocity; DoStop is what
			// zeroes it.
			if (!m_CanMove) {
				return;
			}

			if (m_CurrentDirection == Vector3.zero) {
				m_CurrentDirection = GetRandomValidDirection();
			}

			// Still zero means all four axes were blocked, so this tick does nothing and the next
			// one retries.
			if (m_CurrentDirection == Vector3.zero) {
				return;
			}

			// Turns by 10 times the frame time per tick, so facing lags behind the velocity for a
			// few frames after a change.
			m_MyTransform.rotation = Quaternion.Lerp(
				Quaternion.LookRotation(m_MyTransform.forward, Vector3.up),
				Quaternion.LookRotation(m_CurrentDirection, Vector3.up),
			   10 * Time.deltaTime);


			if (!IsHittingWall()) {
				m_MyRigidbody.velocity = m_CurrentDirection * m_MovementSpeed;
			} else {
				m_CurrentDirection = Vector3.zero;
			}

		}

		protected override Vector3 DoGetCurrentDirection() {
			return m_CurrentDirection;
		}

		protected override void DoChangeDirection() {
			// Unlike a choice made in DoUpdateMovement, this sets forward at once instead of
			// easing toward it.
			m_CurrentDirection = GetRandomValidDirection();
			m_MyTransform.forward = m_CurrentDirection;
		}

		protected override void DoChangeDirectionToOpposite() {
			m_CurrentDirection *= -1;
			m_MyTransform.forward = m_CurrentDirection;
		}

		private bool IsHittingWall() {

			if (Physics.Raycast(new Ray(m_MyTransform.position + (Vector3.up * 0.2f), m_CurrentDirection), m_CollisionRange, (int)m_CollisionMask)) {
				Debug.DrawRay(m_MyTransform.position + (Vector3.up * 0.2f), m_CurrentDirection, Color.red, 3);
				return true;
			} 

			return false;
		}

		private Vector3 GetRandomValidDirection() {
			var validDirections = UpdateValidDirections();
			if (validDirections.Count == 0) {
				Debug.LogWarning("ENEMY CORNERED, CANT MOVE");
				 return Vector3.zero;
			} else {
				// The int overload of Random.Range excludes the upper bound, so each open axis is
				// equally likely.
				return validDirections[UnityEngine.Random.Range(0, validDirections.Count)];
			}
		}

		private List<Vector3> UpdateValidDirections() {
			List<Vector3> validDirections = new List<Vector3>();
			for (int i = 0; i < m_AvailableDirections.Count; i++) {
				RaycastHit checkCollider;
				var position = m_MyTransform.position + Vector3.up * 0.5f;
				// Probes from the pivot itself; an axis is open only when nothing on the wall
				// layers lies within 1.5 units.
				if (Physics.Raycast(new Ray(m_MyTransform.position, m_AvailableDirections[i]), out checkCollider, m_CollisionRange, (int)m_CollisionMask)) {
					continue;
				}

				validDirections.Add(m_AvailableDirections[i]);
			}
			return validDirections;
		}
	}
}
