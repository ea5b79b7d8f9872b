using System.Collections.Generic;
using RogueAdventure.Cards;
using RogueAdventure.Example;
using RogueAdventure.Objects;
using RogueAdventure.UI;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	// The drops the player picks up.
	public class PickupTests
	{
		// One of the example's drop prefabs, held where it is put instead of tossed at random. The
		// active interactive object is static: one left by an earlier test is forgotten first.
		static GameObject Drop(GameObject prefab, Vector3 offset)
		{
			InteractiveObject.activeObject = new KeyValuePair<IInteractable, float>();
			GameObject drop = Object.Instantiate(prefab, Game.Master.CurrentPlayer.transform.position + offset, Quaternion.identity);
			drop.GetComponent<Rigidbody>().isKinematic = true;
			return drop;
		}

		// An orb flies to the HUD and adds its vaccine; a bullet drop adds a charge; a health drop
		// adds health.
		[Fact]
		public void OrbsBulletsAndHealthDropsAddToTheSession()
		{
			PlayerTests.AtHome();
			Drop(World.ExperienceOrbPrefab, new Vector3(2, 0, 0));
			Drop(World.BulletDropPrefab, new Vector3(-2, 0, 0));
			Object.Instantiate(World.HealthDropPrefab);
			Host.Frame();
			Assert.Equal(4, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Equal("4", UIHUDCanvas.Instance.currentHealth.text);
			Assert.Equal(0, Game.Master.CurrentSessionAttributes.VaccineCollected);

			Host.Seconds(2);
			Assert.Equal(1, Game.Master.CurrentSessionAttributes.VaccineCollected);
			Assert.Equal("1", UIHUDCanvas.Instance.currentExperience.text);
			Assert.Equal(5, Game.Master.CurrentSessionAttributes.PowerCapacity);
			Assert.Equal("4/5", UIHUDCanvas.Instance.currentRechargeText.text);
			Assert.Empty(Object.FindObjectsOfType<ExperienceOrb>());
			Assert.Empty(Object.FindObjectsOfType<BulletDrop>());
		}

		// An item drop shows its card and activates it on Interact, but only after its 2 s.
		[Fact]
		public void AnItemDropActivatesItsCardOnInteractAfterTwoSeconds()
		{
			PlayerTests.AtHome();
			ItemDrop drop = Drop(World.ItemDropPrefab, new Vector3(2, 0, 0)).GetComponent<ItemDrop>();
			Host.Seconds(1);
			Assert.True(drop.uiInteractionPanel.PanelVisible);
			string card = drop.uiInteractionPanel.textItemName.text;
			Game.Press("Interact");
			Assert.Empty(CardMaster.Instance.GetActiveCards());

			Host.Seconds(1);
			Game.Press("Interact");
			Card active = Assert.Single(CardMaster.Instance.GetActiveCards());
			Assert.Equal(card, active.name);
			Assert.Empty(Object.FindObjectsOfType<ItemDrop>());
		}

		// An unlock drop in the player's way lets the player through, and its locked card is unlocked
		// on Interact.
		[Fact]
		public void AnUnlockDropLetsThePlayerThroughAndUnlocksItsCardOnInteract()
		{
			PlayerTests.AtHome();
			Drop(World.UnlockDropPrefab, new Vector3(0, 0.3f, -2));
			int locked = CardMaster.Instance.GetLockedCards().Count;
			Game.Move(0, -1, 15);
			Assert.True(Game.Master.CurrentPlayer.transform.position.z < -2.5f);

			Host.Seconds(2);
			Game.Press("Interact");
			Assert.Equal(locked - 1, CardMaster.Instance.GetLockedCards().Count);
			Assert.Empty(Object.FindObjectsOfType<UnlockDrop>());
		}

		// A chest opens the store on Interact when the player is at it, and not from afar, nor while
		// a drop nearer to the player is the active object; a removed drop leaves it to the chest.
		[Fact]
		public void AChestOpensTheStoreOnlyWhenThePlayerIsAtIt()
		{
			PlayerTests.AtHome();
			var chest = World.Add<Chest>("Chest", null, new Vector3(0, 0, -8));
			chest.interactionDistance = 2;
			Host.Frame();
			Game.Press("Interact");
			Host.Frames(5);
			Assert.Equal("home_inside", Game.Scene);

			Game.Move(0, -1, 30);
			Host.Seconds(0.5f);
			GameObject drop = Drop(World.ItemDropPrefab, Vector3.zero);
			Host.Frame();
			Game.Press("Interact");
			Host.Frames(5);
			Assert.Equal("home_inside", Game.Scene);

			Object.Destroy(drop);
			Host.Frame();
			Game.Press("Interact");
			Host.Frames(5);
			Assert.Equal("store", Game.Scene);
		}
	}
}
