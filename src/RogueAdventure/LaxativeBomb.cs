/*
 * Forces its collider to a trigger at startup, damages only colliders tagged Enemy when they
 * enter, and, if destroyOnEnter is set, removes itself after any spawned effect is scheduled for
 * removal.
 */
using UnityEngine;

namespace RogueAdventure
{
	[RequireComponent(typeof(Collider))]
	public class LaxativeBomb : MonoBehaviour
	{
		public bool destroyOnEnter;
		public GameObject destroyEffect;
		public float destroyEffectLifetime;
		public int minDamage;
		public int maxDamage;
		
		void Awake ()
		{
			GetComponent<Collider>().isTrigger = true; //Make sure the collider is a trigger if it somehow isn't
		}
		
		void OnTriggerEnter (Collider col)
		{
			if (col.tag == "Enemy")
			{ //If an enemy enters the trigger
				IDamageable damageable = col.GetComponent(typeof(IDamageable)) as IDamageable;
				// Integer Random.Range excludes the maximum, so min 5 and max 10 deals 5 to 9.
				if (damageable != null)
					damageable.TakeDamage (Random.Range(minDamage, maxDamage), DamageType.Collision, false);
				
				// Runs even when the enemy has no IDamageable, so the bomb can disappear without
				// dealing damage.
				if (destroyOnEnter)
				{
					if (destroyEffect != null)
						Destroy (Instantiate (destroyEffect, transform.position, Quaternion.identity), destroyEffectLifetime);
					Destroy (gameObject); //Destroy this object
				}
			}
		}
	}
}
