using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using RogueAdventure.Example;
using RogueAdventure.Objects;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace RogueAdventure.Tests
{
	public class RunTests
	{
		static void Click(string name)
		{
			Program.Run(new[] { "click", name });
		}

		static void KillAll()
		{
			foreach (EnemyHealth enemy in Object.FindObjectsOfType<EnemyHealth>())
			{
				enemy.TakeDamage(999, DamageType.Projectile, false);
			}
			Host.Frame();
		}

		static WorldTier Tier(string level, float playChance = 1f)
		{
			return new WorldTier { levels = new List<string> { level }, playChance = playChance };
		}

		// Standing in the yard's shuttle for two seconds draws the player to its middle and
		// leads to the store, and continue to the first tier's level with the player at its spawn.
		[Fact]
		public void TheYardShuttleLeadsThroughTheStoreToALevelWithThePlayer()
		{
			Game.Boot();
			Game.Master.EnterStartScene();
			Host.Frames(5);

			Game.Move(-1, 0, 50);
			Host.Seconds(2.5f);
			Assert.Equal(new Vector3(-10, 0, 0), Game.Master.CurrentPlayer.transform.position);
			Host.Seconds(2f);
			Assert.Equal("store", Game.Scene);
			Assert.Equal("0%", GameObject.Find("ProgressText").GetComponent<UnityEngine.UI.Text>().text);

			Click("StoreContinue");
			Host.Frames(3);
			Assert.Equal("level_waves", Game.Scene);
			Assert.Equal(0, Game.Master.CurrentTierNumber);
			Assert.True(Game.Master.CurrentPlayer != null);
			Assert.Equal(0, Game.Master.CurrentPlayer.transform.position.z, 2);
			Host.Seconds(1.5f);
			Assert.Equal(2, Object.FindObjectsOfType<EnemyHealth>().Length);
			Assert.Empty(Host.Exceptions);
		}

		// The store shows the tier's progress; with fewer than three cards left the store is
		// skipped; a tier that fails its play roll is skipped; after the last tier the game ends in
		// the outro at home and then the outro.
		[Fact]
		public void TiersAreSkippedByChanceAndTheLastOneEndsTheGameInTheOutro()
		{
			Game.Boot();
			Game.Master.tiers = new List<WorldTier> { Tier("level_waves"), Tier("level_alive"), Tier("level_area", 0f), Tier("level_waves") };
			int ended = 0;
			GameMaster.OnGameEnded += () => ended++;

			Game.Master.PlayNextLevel();
			Host.Frames(3);
			Game.Master.EnterStore();
			Host.Frames(3);
			Assert.Equal("store", Game.Scene);
			Assert.Equal("25%", GameObject.Find("ProgressText").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal(1, GameObject.Find("ProgressSlider").GetComponent<UnityEngine.UI.Slider>().value);

			Click("StoreContinue");
			Host.Frames(3);
			Assert.Equal("level_alive", Game.Scene);
			foreach (Card card in CardMaster.Instance.AllCards.Where(card => card.IsNotActivatedAndNotLocked).Skip(2).ToList())
			{
				card.Locked();
			}
			Game.Master.EnterStore();
			Host.Frames(3);
			Assert.Equal("level_waves", Game.Scene);
			Assert.Equal(3, Game.Master.CurrentTierNumber);
			Assert.True(Game.Master.CurrentPlayer != null);

			Game.Master.EnterStore();
			Host.Frame();
			Assert.Equal(1, ended);
			Assert.Null(Game.Master.CurrentTier);
			Host.Seconds(2.5f);
			Assert.Equal("home_inside_outro", Game.Scene);
			Host.Seconds(3.5f);
			Assert.Equal("outro", Game.Scene);
			Assert.Empty(Host.Exceptions);
		}

		// The waves spawn once the player has spawned, each wave after the last one died;
		// then the level counts, the drop chance grows by 3, the objective is reported and the
		// shuttle lands.
		[Fact]
		public void AWaveLevelCompletesWhenItsWavesHaveDied()
		{
			Game.Boot();
			int completed = 0;
			GameEvents.OnObjectiveCompleted += () => completed++;
			Game.Master.PlayNextLevel();
			Host.Frames(3);
			var objective = Object.FindObjectOfType<ObjectiveClearWaves>();
			int firstWave = 0;
			objective.OnFirstWaveCompleted = new UnityEvent();
			objective.OnFirstWaveCompleted.AddListener(() => firstWave++);

			Host.Seconds(1.5f);
			Assert.Equal(2, Object.FindObjectsOfType<EnemyHealth>().Length);
			KillAll();
			Assert.Equal(1, firstWave);
			Host.Seconds(1.5f);
			Assert.Equal(2, Object.FindObjectsOfType<EnemyHealth>().Length);
			Assert.Null(GameObject.Find("Shuttle"));
			Assert.Equal(0, completed);

			KillAll();
			Assert.Equal(1, completed);
			Assert.Equal(1, Game.Master.Player.CompletedLevels);
			Assert.Equal(3, Game.Master.Player.DropChance);
			Assert.Equal(4, Game.Master.GetComponent<Managers.StatsMaster>().enemiesKilled);
			Assert.Contains("LevelComplete", objective.shuttleAnimator.Triggers);
			Assert.NotNull(GameObject.Find("Shuttle"));
			Assert.Empty(Host.Exceptions);
		}

		// ClearAlive completes when the last enemy alive dies; ClearArea opens the door when
		// the last enemy dies, and counts no level.
		[Fact]
		public void ClearAliveCompletesAndClearAreaOpensTheDoorWhenTheLastEnemyDies()
		{
			Game.Boot();
			Game.Master.tiers = new List<WorldTier> { Tier("level_alive"), Tier("level_area") };
			Game.Master.PlayNextLevel();
			Host.Frames(3);
			EnemyHealth[] enemies = Object.FindObjectsOfType<EnemyHealth>();
			Assert.Equal(3, enemies.Length);
			enemies[0].TakeDamage(999, DamageType.Projectile, false);
			enemies[1].TakeDamage(999, DamageType.Projectile, false);
			Host.Frame();
			Assert.Equal(0, Game.Master.Player.CompletedLevels);
			Assert.Null(GameObject.Find("Shuttle"));
			KillAll();
			Assert.Equal(1, Game.Master.Player.CompletedLevels);
			Assert.NotNull(GameObject.Find("Shuttle"));

			Game.Master.PlayNextLevel();
			Host.Frames(3);
			Assert.Equal("level_area", Game.Scene);
			Door door = Object.FindObjectOfType<Door>();
			FieldInfo isOpen = typeof(Door).GetField("m_IsOpen", BindingFlags.Instance | BindingFlags.NonPublic);
			Object.FindObjectsOfType<EnemyHealth>()[0].TakeDamage(999, DamageType.Projectile, false);
			Assert.False((bool)isOpen.GetValue(door));
			KillAll();
			Assert.True((bool)isOpen.GetValue(door));
			Assert.Equal(1, Game.Master.Player.CompletedLevels);
			Assert.Empty(Host.Exceptions);
		}
	}
}
