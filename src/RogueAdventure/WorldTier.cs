/*
 * One step of a run: the level scenes it can load and the chance that it is played at all.
 * A playChance of 1 always plays the tier, 0 always skips it.
 */
using System;
using System.Collections.Generic;
using NORTEZA;

namespace RogueAdventure
{
	[Serializable]
	public class WorldTier
	{
		public List<string> levels;
		public float playChance = 1f;

		// roll is uniform in [0, 1).
		public bool IsTierPlayable(double roll)
		{
			return roll < playChance;
		}

		public string GetRandomLevel()
		{
			if (levels == null || levels.Count == 0)
			{
				return null;
			}

			return levels.PickRandom();
		}
	}
}
