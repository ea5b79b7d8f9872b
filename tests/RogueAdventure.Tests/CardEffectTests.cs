using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	// A card activated while the player lives, or active when the player spawns.
	public class CardEffectTests
	{
		// Activates a card as buying or picking it does, unlocking it first when it is locked.
		internal static void Activate(Card.CardType type)
		{
			Card card = CardMaster.Instance.GetCard(type);
			if (card.IsLocked)
			{
				card.Unlock(true);
			}
			card.ActivateCard();
		}

		static void Respawn()
		{
			Game.Master.EnterHome();
			Host.Seconds(1);
		}

		// Hamburger's damage +2 comes once a run, also over the next spawn; its item shows on the
		// character, the new one too.
		[Fact]
		public void HamburgerAddsDamageOncePerRunAndShowsItsItem()
		{
			PlayerTests.AtHome();
			SessionAttributes session = Game.Master.CurrentSessionAttributes;
			Activate(Card.CardType.Hamburger);
			Assert.Equal(10, session.ProjectileDamageMin);
			Assert.Equal(14, session.ProjectileDamageMax);
			Assert.NotNull(GameObject.Find("Item_Hamburger"));
			Assert.Null(GameObject.Find("Item_Vaseline"));

			Respawn();
			Assert.Equal(10, session.ProjectileDamageMin);
			Assert.Equal(14, session.ProjectileDamageMax);
			Assert.NotNull(GameObject.Find("Item_Hamburger"));

			Game.Master.StartNewGame();
			Host.Seconds(1);
			Activate(Card.CardType.Hamburger);
			Assert.Equal(10, Game.Master.CurrentSessionAttributes.ProjectileDamageMin);
		}

		// Surgery doubles the damage once and takes 1 health on each spawn.
		[Fact]
		public void SurgeryTakesHealthOnEachSpawn()
		{
			PlayerTests.AtHome();
			Activate(Card.CardType.Surgery);
			Assert.Equal(2, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Equal(2f, Game.Master.CurrentSessionAttributes.DamageMultiplier);

			Respawn();
			Assert.Equal(1, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Equal(2f, Game.Master.CurrentSessionAttributes.DamageMultiplier);
			Assert.Empty(Host.Exceptions);
		}

		// Antibiotics bought before a level gives its 2 health when the player spawns there, once a run.
		[Fact]
		public void AntibioticsActiveAtSpawnAddsHealthOnce()
		{
			Game.Boot();
			Game.Master.EnterStore();
			Host.Frames(3);
			Activate(Card.CardType.Antibiotics);
			Game.Master.PlayNextLevel();
			Host.Frames(3);
			Assert.Equal(5, Game.Master.CurrentSessionAttributes.CurrentHealth);

			Respawn();
			Assert.Equal(5, Game.Master.CurrentSessionAttributes.CurrentHealth);
		}

		// When a level's objective completes, Antidepressant gives 1 health and Apple doubles the
		// vaccine collected since the level began.
		[Fact]
		public void AntidepressantAndAppleRewardACompletedLevel()
		{
			Game.Boot();
			Activate(Card.CardType.Antidepressant);
			Activate(Card.CardType.Apple);
			SessionAttributes session = Game.Master.CurrentSessionAttributes;
			session.AddVaccine(20);
			Game.Master.tiers = new List<WorldTier> { new WorldTier { levels = new List<string> { "level_alive" } } };
			Game.Master.PlayNextLevel();
			Host.Frames(3);
			session.AddVaccine(7);
			foreach (EnemyHealth enemy in Object.FindObjectsOfType<EnemyHealth>())
			{
				enemy.TakeDamage(999, DamageType.Projectile, false);
			}
			Host.Frame();
			Assert.Equal(4, session.CurrentHealth);
			Assert.Equal(34, session.VaccineCollected);
			Assert.Empty(Host.Exceptions);
		}

		// Determined Chili adds 1 damage for 3 s after each kill, one more for each kill meanwhile.
		[Fact]
		public void DeterminedChiliAddsDamageForThreeSecondsAfterEachKill()
		{
			PlayerTests.AtHome();
			SessionAttributes session = Game.Master.CurrentSessionAttributes;
			Activate(Card.CardType.DeterminedChili);
			CombatTests.Enemy(new Vector3(0, 0, 5)).TakeDamage(9999, DamageType.Projectile, false);
			Host.Seconds(2);
			CombatTests.Enemy(new Vector3(0, 0, 5)).TakeDamage(9999, DamageType.Projectile, false);
			Assert.Equal(10, session.ProjectileDamageMin);
			Assert.Equal(14, session.ProjectileDamageMax);

			Host.Seconds(1.5f);
			Assert.Equal(9, session.ProjectileDamageMin);
			Host.Seconds(2);
			Assert.Equal(8, session.ProjectileDamageMin);
			Assert.Equal(12, session.ProjectileDamageMax);
		}

		// ScatterShot's component adds a shot 45 degrees to each side of every shot.
		[Fact]
		public void ScatterShotAddsAShotOnEachSide()
		{
			PlayerTests.AtHome();
			Activate(Card.CardType.ScatterShot);
			Game.Press("AttackDown");
			Host.Frames(5);
			float[] sideways = Object.FindObjectsOfType<PlayerProjectile>().Select(p => p.GetComponent<Rigidbody>().velocity.x / 15f).OrderBy(x => x).ToArray();
			Assert.Equal(3, sideways.Length);
			Assert.Equal(-0.71f, sideways[0], 2);
			Assert.Equal(0f, sideways[1], 2);
			Assert.Equal(0.71f, sideways[2], 2);
		}

		// Grudge: a hit on the player hurts every enemy by the session's damage roll, also when one
		// of them dies of it, and the roll reaches the session's max; a disabled Grudge no longer
		// hurts them, nor hears of new ones.
		[Fact]
		public void GrudgeHurtsEveryEnemyWhenThePlayerIsHit()
		{
			PlayerHealth player = PlayerTests.AtHome().GetComponent<PlayerHealth>();
			SessionAttributes session = Game.Master.CurrentSessionAttributes;
			Activate(Card.CardType.Grudge);
			EnemyHealth weak = CombatTests.Enemy(new Vector3(5, 0, 5));
			weak.health = 1;
			EnemyHealth first = CombatTests.Enemy(new Vector3(-5, 0, 5));
			EnemyHealth second = CombatTests.Enemy(new Vector3(0, 0, -5));
			Host.Frame();
			player.TakeDamage(1, DamageType.Collision, false);
			Assert.True(weak.IsDead());
			Assert.InRange(first.health, 1000 - session.ProjectileDamageMax, 1000 - session.ProjectileDamageMin);
			Assert.InRange(second.health, 1000 - session.ProjectileDamageMax, 1000 - session.ProjectileDamageMin);
			Assert.Contains(session.ProjectileDamageMax, Enumerable.Range(0, 50).Select(i => session.GetDamage()));

			PlayerCard_Grudge grudge = player.GetComponent<PlayerCard_Grudge>();
			grudge.enabled = false;
			float health = first.health;
			Host.Seconds(1.5f);
			player.TakeDamage(1, DamageType.Collision, false);
			Assert.Equal(health, first.health);
			Assert.Null(typeof(EnemyHealth).GetField("OnSpawn", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		}

		// Leather Helmet: a hit on the player sends one vaccine effect after another to the HUD,
		// each its own, and each adds vaccine.
		[Fact]
		public void LeatherHelmetSendsVaccineEffectsWhenThePlayerIsHit()
		{
			PlayerHealth player = PlayerTests.AtHome().GetComponent<PlayerHealth>();
			SessionAttributes session = Game.Master.CurrentSessionAttributes;
			session.CurrentHealth = 10;
			Activate(Card.CardType.LeatherHelmet);
			int most = 0;
			for (int hit = 0; hit < 3; hit++)
			{
				int vaccine = session.VaccineCollected;
				player.TakeDamage(1, DamageType.Collision, false);
				Host.Seconds(0.3f);
				int effects = UI.UIHUDCanvas.Instance.rtEffects.childCount;
				most = System.Math.Max(most, effects);
				Host.Seconds(1.2f);
				Assert.Equal(0, UI.UIHUDCanvas.Instance.rtEffects.childCount);
				Assert.True(session.VaccineCollected - vaccine >= effects);
			}
			Assert.True(most > 1);
			Assert.Empty(Host.Exceptions);
		}

		// Machinery has a component but no card in the catalogue: activating one does nothing.
		[Fact]
		public void ACardTheCatalogueLeavesOutDoesNothing()
		{
			PlayerTests.AtHome();
			new Card().Id(Card.CardType.Machinery).ActivateCard();
			Host.Frame();
			Assert.Equal(0.05, Game.Master.CurrentSessionAttributes.VaccineMachineSpawnChance);
			Assert.Empty(Host.Exceptions);
		}
	}
}
