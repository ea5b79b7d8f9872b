/*
 * Moves a projectile each frame straight toward the first object tagged Player, looking for a new
 * target if that one is gone and destroying itself when none is found. Touching an Enemy deals a
 * flat 5 damage and removes it.
 */
using UnityEngine;

namespace RogueAdventure
{
	public class SelfGuidedProjectile : MonoBehaviour
	{
		public float speed;
		private Transform m_Target;
		private void Start() {
			FindTarget();
		}
		private void Update() {
			if (m_Target == null) {
				FindTarget();
			}
			// If no target was found, m_Target is still null here because Destroy only takes
			// effect at the end of the frame, so the catch ends the projectile instead.
			try {
				transform.position = Vector3.MoveTowards(transform.position, m_Target.position, Time.deltaTime * speed);
			}
			catch {
				Destroy(gameObject);
			}

		}

		private void FindTarget() {
			var players = GameObject.FindGameObjectsWithTag("Player");
			if (players.Length > 0) {
				m_Target = players[0].transform;
			}

			if (m_Target == null) {
				Destroy(gameObject);
			}
		}

		private void OnTriggerEnter(Collider col)
		{
			if (col.tag == "Enemy")
			{
				IDamageable iDamageable = col.GetComponent(typeof(IDamageable)) as IDamageable;
				if (iDamageable != null)
				{
					iDamageable.TakeDamage(5, DamageType.Projectile, false);
				}

				Destroy(gameObject);
			}
		}
	}
}
