/*
 * Spawn point that creates either a treasure chest or one prefab chosen by weight, at its own
 * position and rotation. When chests are allowed, a chest is tried first. It is returned if a roll
 * falls within the session's chest chance or the Rainbow card is active. Otherwise a weighted pick
 * from spawnables is spawned, or null is returned if no entry has weight.
 */
using System;
using System.Collections.Generic;
using NORTEZA.Helpers;
using UnityEngine;
using Random = UnityEngine.Random;
using RogueAdventure.Cards;

namespace RogueAdventure
{
	public class EnemySpawnPoint : MonoBehaviour
	{
		public List<WeightedSpawnData> spawnables;
		[Header("TreasureChest")]
		public GameObject treasureChest;
		public bool canSpawnChest;
		
		public GameObject Spawn()
		{
			if (canSpawnChest)
			{
				// Each chest roll seeds a fresh System.Random from the time's hash plus 1 to 9;
				// NextDouble returns a value in [0, 1).
				var generator = new System.Random(Time.time.GetHashCode() + Random.Range(1, 10));
				if (generator.NextDouble() <= GameMaster.Instance.CurrentSessionAttributes.ChestSpawnChance || CardMaster.Instance.IsCardActivated(Card.CardType.Rainbow))
				{
					return Instantiate(treasureChest, transform.position, transform.rotation);
				}
			}
			
			
			var spawnable = GetFromSpawnables();
			if (spawnable == null) return null;
			return Instantiate(spawnable, transform.position, transform.rotation);
		}

		GameObject GetFromSpawnables()
		{
			List<GameObject> weightedSpawnables = new List<GameObject>();
			int totalWeight = 0;
			for (int i = 0; i < spawnables.Count; i++)
			{
				totalWeight += spawnables[i].weight;
			}
			for (int i = 0; i < spawnables.Count; i++)
			{
				// Each prefab is added as many times as its weight, so a uniform pick becomes
				// weighted: weights 1 and 3 give a list of four with chances of 25% and 75%. A
				// zero or negative weight adds nothing.
				for (int j = 0; j < spawnables[i].weight; j++)
				{
					weightedSpawnables.Add(spawnables[i].objectToSpawn);
				}
			}
			
			if (weightedSpawnables.Count == 0) return null;
			var randomidx = Random.Range(0, weightedSpawnables.Count);
			return weightedSpawnables[randomidx];
		}

		void OnDrawGizmos()
		{
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireCube(transform.position, new Vector3(0.75f, 0.2f, 0.75f));
			Gizmos.DrawCube(transform.position + Vector3.up*0.2f, new Vector3(0.2f, 0.2f, 0.2f));
			
			Gizmos.color = Color.red;
			Gizmos.DrawLine(transform.position + Vector3.up*0.2f, (transform.position + Vector3.up*0.2f) + transform.forward * 0.5f);
		}
	}
}
