using System.Linq;
using RogueAdventure.Cards;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	// Job 15: a card activated while the player lives, or active when the player spawns.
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
