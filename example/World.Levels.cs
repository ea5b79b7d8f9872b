/*
 * The run: the tiers and their levels.
 */
using System.Collections.Generic;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		/// <summary>
		/// Five tiers in order; the second offers two levels and each other tier one. The first
		/// three names match scenes that RegisterRun registers.
		/// </summary>
		static List<WorldTier> Tiers()
		{
			return new List<WorldTier>
			{
				new WorldTier { levels = new List<string> { "level_waves" } },
				new WorldTier { levels = new List<string> { "level_alive", "level_area" } },
				new WorldTier { levels = new List<string> { "level_zoo" } },
				new WorldTier { levels = new List<string> { "cw_flowerboss" } },
				new WorldTier { levels = new List<string> { "cw_peanutboss" } }
			};
		}
	}
}
