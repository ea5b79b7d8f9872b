using System.Linq;
using RogueAdventure.Cards;
using RogueAdventure.Example;
using RogueAdventure.UI;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	public class StoreTests
	{
		static void Click(string name)
		{
			Program.Run(new[] { "click", name });
		}

		static void EnterStore()
		{
			Game.Master.EnterStore();
			Host.Frames(3);
			Assert.Equal("store", Game.Scene);
		}

		static UIItemStoreCard Offer(Card.CardType type)
		{
			return Object.FindObjectOfType<UIStore>().storeCards.Single(card => card.myCard.type == type);
		}

		// With only three cards to offer, the store shows them with tier and price; a card
		// dearer than the collected vaccine is refused; one the vaccine covers is paid for,
		// activated, and the next level is played.
		[Fact]
		public void BuyingACardPaysForItActivatesItAndPlaysTheNextLevel()
		{
			Game.Boot();
			var offered = new[] { Card.CardType.Hamburger, Card.CardType.ValueSizeCanister, Card.CardType.Binoculars };
			foreach (Card card in CardMaster.Instance.AllCards.Where(card => !offered.Contains(card.type)))
			{
				card.Locked();
			}
			EnterStore();

			UIItemStoreCard canister = Offer(Card.CardType.ValueSizeCanister);
			Assert.Equal("Value Size Canister", canister.textTitle.text);
			Assert.Equal("RARE", canister.textTier.text);
			Assert.Equal("50", canister.textButton.text);
			Assert.Equal("100", Offer(Card.CardType.Binoculars).textButton.text);

			Game.Master.CurrentSessionAttributes.AddVaccine(60);
			Offer(Card.CardType.Binoculars).buttonSelect.onClick.Invoke();
			Host.Frames(3);
			Assert.Equal("store", Game.Scene);
			Assert.Equal(60, Game.Master.CurrentSessionAttributes.VaccineCollected);
			Assert.Empty(CardMaster.Instance.GetActiveCards());

			canister.buttonSelect.onClick.Invoke();
			Host.Frames(3);
			Assert.Equal(10, Game.Master.CurrentSessionAttributes.VaccineCollected);
			Assert.Equal(new[] { CardMaster.Instance.GetCard(Card.CardType.ValueSizeCanister) }, CardMaster.Instance.GetActiveCards());
			Assert.Equal("level_waves", Game.Scene);
			Assert.True(Game.Master.CurrentPlayer != null);
			Assert.Empty(Host.Exceptions);
		}

		// A finished rewarded video rolls a new offer and hides the refresh button; continue
		// plays the next level without buying.
		[Fact]
		public void ARewardedVideoRefreshesTheOfferAndContinueBuysNothing()
		{
			Game.Boot();
			EnterStore();
			UIStore store = Object.FindObjectOfType<UIStore>();
			Card[] before = store.storeCards.Select(card => card.myCard).ToArray();
			foreach (Card card in before)
			{
				card.Locked();
			}

			Click("StoreRefresh");
			Assert.Empty(before.Intersect(store.storeCards.Select(card => card.myCard)));
			Assert.All(store.storeCards, card => Assert.True(card.myCard.IsNotActivatedAndNotLocked));
			Assert.Null(GameObject.Find("StoreRefresh"));

			Click("StoreContinue");
			Host.Frames(3);
			Assert.Equal("level_waves", Game.Scene);
			Assert.Empty(CardMaster.Instance.GetActiveCards());
			Assert.Empty(Host.Exceptions);
		}
	}
}
