/*
 * Raises OnTriggerEntered with the collider only when a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;
using System;

public class EnemyProjectileTrigger : MonoBehaviour 
{
	public event Action<Collider> OnTriggerEntered;

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") {
			if (OnTriggerEntered != null)
				OnTriggerEntered (col);
		}
	}
}
