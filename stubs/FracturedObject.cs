/*
 * Stand-in for the Ultimate Fracturing asset's FracturedObject (a plain stand-in, not the asset):
 * no chunks are made or thrown. Explode counts the explosion and keeps where and how hard;
 * ResetChunks puts the object back whole.
 */
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
	public int explosions;
	public Vector3 lastExplosionPosition;
	public float lastExplosionForce;

	public void Explode(Vector3 position, float force)
	{
		explosions++;
		lastExplosionPosition = position;
		lastExplosionForce = force;
	}

	public void ResetChunks()
	{
		explosions = 0;
	}
}
