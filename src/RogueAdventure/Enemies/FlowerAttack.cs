/*
 * Flower enemy that builds its own child trigger sphere on the Enemy_CollisionTrigger layer in
 * Awake and listens to its enter and exit events. When the player enters an area they were not
 * already in, it starts one attack: the attack animation trigger fires, and 0.2 seconds later
 * flowerSeed emits seedsToEmit seeds. The player must leave and re-enter to trigger another
 * attack.
 */
using UnityEngine;
using System.Collections;

namespace RogueAdventure.Enemies
{
	public class FlowerAttack : MonoBehaviour 
	{
		public LayerMask raycastMask;
		public float radius;
		public int seedsToEmit = 1;
		public float attackSpeed;
		public FlowerSeed flowerSeed;
        public TemporaryItem.E_TemporaryItems playerEffect;
        public GameObject effect;

		private GameObject m_TriggerObject;
		private EnemyDamageTrigger m_EnemyDamageTrigger;

		private bool m_PlayerInArea;

		private GameObject m_ExpandingTriggerObject;
		private EnemyDamageTrigger m_ExpandingEnemyDamageTrigger;

		private bool m_IsAttacking;
		
		void Awake()
		{
			m_TriggerObject = new GameObject ();
			m_TriggerObject.transform.SetParent (transform);
			m_TriggerObject.transform.localPosition = Vector3.zero;
			m_TriggerObject.transform.localRotation = Quaternion.identity;

			SphereCollider l_Collider = m_TriggerObject.AddComponent<SphereCollider> ();
			// radius is read only here, so changing it later does not resize the sphere.
			l_Collider.radius = radius;
			l_Collider.isTrigger = true;

			m_TriggerObject.layer = LayerMask.NameToLayer ("Enemy_CollisionTrigger");
			m_EnemyDamageTrigger = m_TriggerObject.AddComponent<EnemyDamageTrigger> ();
			m_EnemyDamageTrigger.TriggerEnter += HandleTriggerEnter;
			m_EnemyDamageTrigger.TriggerExit += HandleTriggerExit;
		}

		void HandleTriggerEnter(Collider col)
		{
			if (col.tag.Equals ("Player")) {
				if (!m_PlayerInArea) {
					m_PlayerInArea = true;
                    Attack();
				}
			}
		}

		void HandleTriggerExit(Collider col)
		{

			if (col.tag.Equals ("Player")) {
				if (m_PlayerInArea) {
					m_PlayerInArea = false;
				}
			}
		}

		#region Attack

		private void Attack()
		{
			if (!m_IsAttacking) 
			{
				StartCoroutine (AttackRoutine ());
			}
		}

		IEnumerator AttackRoutine()
		{
			m_IsAttacking = true;

			var l_Player = GameObject.FindWithTag ("Player");

		    GetComponent<Animator>().SetTrigger("attack");
                
			// m_IsAttacking stays true through this wait, so any enter that arrives during it is
			// dropped.
			yield return new WaitForSeconds (0.2f);
			
			flowerSeed.Emit (seedsToEmit);

			m_IsAttacking = false;
		}

		#endregion
	}
}
