/*
 * An object that can be spawned and its weight against the other entries of its list.
 */
using System;
using UnityEngine;

namespace RogueAdventure
{
	[Serializable]
	public class WeightedSpawnData
	{
		public GameObject objectToSpawn;
		public int weight;
	}
}
