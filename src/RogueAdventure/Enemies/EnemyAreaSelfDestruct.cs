/*
 * Once the enemy leaves the -20 to 20 square on X and Z, deals world damage equal to its health
 * and stops checking.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
	public class EnemyAreaSelfDestruct : MonoBehaviour 
	{
		private EnemyHealth m_MyHealth;

		void Awake()
		{
			m_MyHealth = GetComponent<EnemyHealth>();
		}

		void Update()
		{
			if(transform.position.x > 20 || transform.position.x < -20 || transform.position.z > 20 || transform.position.z < -20)
			{
				m_MyHealth.TakeDamage (m_MyHealth.health, DamageType.World, false);
				this.enabled = false;
			}
		}
	}
}
