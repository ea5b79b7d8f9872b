/*
 * Checks CardMaster's random picks, which leave out activated and locked cards and pad with
 * EmptyCard, and its reset on a new game. Also checks that unlocking saves the card once to
 * _playerdata.dat and that a locked card won't activate.
 */
using System.Linq;
using RogueAdventure.Cards;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	public class CardMasterTests
	{
		// Random picks leave out activated and locked cards and are padded with the empty
		// card; a new game resets them.
		[Fact]
		public void RandomPicksSkipActivatedAndLockedCardsAndPadWithTheEmptyCard()
		{
			Game.Boot();
			Object.Destroy(Game.Master.CurrentPlayer);
			Host.Frame();
			CardMaster cards = CardMaster.Instance;

			var picks = cards.GetRandomNotActivatedNotLockedCards(3);
			Assert.Equal(3, picks.Distinct().Count());
			Assert.All(picks, card => Assert.True(card.IsNotActivatedAndNotLocked));

			// Activating every eligible card except the last leaves one pickable card, so a pick
			// of 3 gives that card plus EmptyCard twice.
			Card last = cards.AllCards.Last(card => card.IsNotActivatedAndNotLocked);
			foreach (Card card in cards.AllCards.Where(card => card.IsNotActivatedAndNotLocked && card != last))
			{
				card.ActivateCard();
			}
			Assert.Equal(new[] { last, cards.EmptyCard, cards.EmptyCard }, cards.GetRandomNotActivatedNotLockedCards(3));
			Assert.Same(last, cards.GetRandomNotActivated());
			last.ActivateCard();
			// With no eligible card left, the single pick falls back to EmptyCard.
			Assert.Same(cards.EmptyCard, cards.GetRandomNotActivated());
			Assert.Equal(cards.AllCards.Count(card => card.IsLocked), cards.GetLockedCards().Count);

			Game.Master.StartNewGame();
			Assert.Empty(cards.GetActiveCards());
		}

		// An unlock is saved by the GameMaster once; a locked card can't be activated.
		[Fact]
		public void AnUnlockIsSavedOnceAndALockedCardStaysInactive()
		{
			Game.Boot();
			Card radio = CardMaster.Instance.GetCard(Card.CardType.Radio);
			// Radio is locked on a fresh boot, so activating it leaves it inactive.
			radio.ActivateCard();
			Assert.False(radio.IsActivated);

			radio.Unlock();
			// A second Unlock must not add a duplicate; unlockedCards holds Radio once.
			radio.Unlock();
			Assert.Equal(new[] { (int)Card.CardType.Radio }, Game.Master.Player.unlockedCards);
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "_playerdata.dat")));
			// When every locked type is passed in, GetRandomLockedCard returns EmptyCard.
			Assert.True(CardMaster.Instance.GetRandomLockedCard(CardMaster.Instance.GetLockedCards().Select(card => card.type).ToList()) == CardMaster.Instance.EmptyCard);
		}
	}
}
