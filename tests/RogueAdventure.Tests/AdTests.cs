using System;
using NORTEZA.Helpers;
using RogueAdventure.Example;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace RogueAdventure.Tests
{
	public class AdTests
	{
		// The player dies at home and the respawn window has finished showing its ad button.
		static GameObject Die()
		{
			Game.Boot();
			Host.Seconds(1);
			Game.Master.CurrentPlayer.GetComponent<PlayerHealth>().TakeDamage(3, DamageType.World, false);
			Host.Seconds(2);
			return Singleton<UIHUDCanvas>.Instance.gameObjectAdRespawn;
		}

		// A finished video records the time, respawns the player with full health and hides
		// the button for the next five minutes.
		[Fact]
		public void AFinishedRespawnVideoRecordsTheTimeAndRespawns()
		{
			GameObject ad = Die();
			Assert.True(ad.activeSelf);
			GameObject dead = Game.Master.CurrentPlayer;

			ad.GetComponent<Button>().onClick.Invoke();
			Host.Seconds(1);

			Assert.InRange((DateTime.Now - Game.Master.Player.LastAdRespawn).TotalSeconds, 0, 5);
			Assert.Equal(3, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.True(dead == null);
			Assert.True(Game.Master.CurrentPlayer != null);
			Assert.Equal("home_inside", Game.Scene);
			Assert.False(ad.activeSelf);
			Assert.Empty(Host.Exceptions);
		}

		// The button hides when its last reward was under five minutes ago or no ad is ready.
		[Fact]
		public void TheButtonHidesWithinFiveMinutesOfItsLastRewardOrWithNoAdReady()
		{
			GameObject ad = Die();
			ad.SetActive(false);
			Game.Master.Player.Set("m_LastAdRespawn", (DateTime.Now - TimeSpan.FromMinutes(4)).ToString());
			ad.SetActive(true);
			Assert.False(ad.activeSelf);

			Game.Master.Player.Set("m_LastAdRespawn", (DateTime.Now - TimeSpan.FromMinutes(6)).ToString());
			ad.SetActive(true);
			Assert.True(ad.activeSelf);

			ad.SetActive(false);
			Advertisement.Ready = false;
			ad.SetActive(true);
			Assert.False(ad.activeSelf);
		}

		// A skipped video records nothing and leaves the player dead.
		[Fact]
		public void ASkippedVideoChangesNothing()
		{
			GameObject ad = Die();
			DateTime before = Game.Master.Player.LastAdRespawn;
			Advertisement.NextResult = ShowResult.Skipped;

			ad.GetComponent<Button>().onClick.Invoke();
			Host.Seconds(1);

			Assert.Equal(before, Game.Master.Player.LastAdRespawn);
			Assert.Equal(0, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.True(ad.activeSelf);
		}
	}
}
