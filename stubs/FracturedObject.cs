/*
 * Stand-in for the Ultimate Fracturing asset's FracturedObject (a plain stand-in, not the asset):
 * no chunks are made or thrown. Explode counts the explosion; ResetChunks puts the object back
 * whole.
 */
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
	public int explosions;

	public void Explode(Vector3 position, float force)
	{
		explosions++;
	}

	public void ResetChunks()
	{
		explosions = 0;
	}
}
