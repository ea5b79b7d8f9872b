/*
 * Supplies an aim point: this object's position plus customOffset when useOffset is set, otherwise
 * customTarget's position.
 */
using UnityEngine;

namespace RogueAdventure
{
	public class CustomAutoaimTarget : MonoBehaviour 
	{
		public Vector3 customOffset;
		public Transform customTarget;
		public bool useOffset;

		public Vector3 GetPosition()
		{
			if (useOffset) {
				return transform.position + customOffset;
			} else {
				return customTarget.position;
			}
		}
	}
}
