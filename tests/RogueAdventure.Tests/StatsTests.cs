using System.Linq;
using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using RogueAdventure.Example;
using RogueAdventure.Managers;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	public class StatsTests
	{
		static void Click(string name)
		{
			Program.Run(new[] { "click", name });
		}

		// After a death the stats show the run's kills, vaccine and the session's
		// attributes; the reveal shows the run's unlock and its item, and only then continue works:
		// with no locked card left it raises the drop chance by 5 (tier below 5) and starts a new
		// game at home.
		[Fact]
		public void TheStatsShowTheRunAndContinueRaisesTheDropChanceWithNoCardLocked()
		{
			Game.Boot();
			var locked = CardMaster.Instance.GetLockedCards();
			foreach (Card card in locked.Skip(1))
			{
				card.Unlock(true);
			}
			Game.Master.PlayNextLevel();
			Host.Seconds(1.5f);
			Object.FindObjectsOfType<EnemyHealth>()[0].TakeDamage(999, DamageType.Projectile, false);
			Game.Master.CurrentSessionAttributes.AddVaccine(40);
			locked[0].Unlock();
			CardMaster.Instance.GetCard(Card.CardType.Water).ActivateCard();

			Game.Master.CurrentPlayer.GetComponent<PlayerHealth>().TakeDamage(Game.Master.CurrentSessionAttributes.CurrentHealth, DamageType.Collision, false);
			Host.Seconds(2.5f);
			Click("ReturnHome");
			Host.Seconds(5.5f);
			Assert.Equal("stats", Game.Scene);
			var stats = Object.FindObjectOfType<UI.Stats>();
			Assert.Equal("1", stats.textKills.text);
			Assert.Equal("40", stats.textVaccineCollected.text);
			Assert.Equal("8/12", stats.textDamage.text);
			Assert.Equal("4", stats.textCapacity.text);
			Assert.Equal("5%", stats.textCrit.text);
			Assert.False(stats.buttonContinue.interactable);

			Host.Seconds(2f);
			Assert.Equal(locked[0].name, stats.unlockHolder.GetChild(0).GetComponent<UI.StatsUnlock>().textTitle.text);
			Assert.Equal(1, stats.itemHolder.childCount);
			Assert.True(stats.buttonContinue.interactable);
			Click("StatsContinue");
			Host.Frames(3);
			Assert.Equal(5, Game.Master.Player.DropChance);
			Assert.Equal(40, Game.Master.Player.TotalVaccineStored);
			Assert.Equal("home_inside", Game.Scene);
			Assert.True(Game.Master.CurrentPlayer != null);
			Assert.Equal(0, Game.Master.GetComponent<StatsMaster>().enemiesKilled);
			Assert.Empty(Host.Exceptions);
		}

		// The jukebox is offered only after two completed levels; the unlocker's continue
		// before a video reports NotCollected (the jukebox stays offered); a finished video reels
		// over the locked cards and unlocks one, continue reports Collected and the jukebox is gone
		// for the day.
		[Fact]
		public void TheJukeBoxUnlocksACardForAFinishedVideoOnceADayAfterTwoLevels()
		{
			Game.Boot();
			Game.Master.EnterStartScene();
			Host.Frames(5);
			Assert.Null(GameObject.Find("JukeBoxCollect"));

			Game.Master.Player.CompleteLevel();
			Game.Master.Player.CompleteLevel();
			Game.Master.EnterStartScene();
			Host.Frames(5);
			Unlocker unlocker = Game.Master.unlocker;
			int lockedBefore = CardMaster.Instance.GetLockedCards().Count;
			Click("JukeBoxCollect");
			Assert.True(unlocker.gameObject.activeInHierarchy);
			Host.Seconds(1.5f);
			unlocker.buttonContinue.onClick.Invoke();
			Host.Frame();
			Assert.NotNull(GameObject.Find("JukeBoxCollect"));
			Assert.Equal(lockedBefore, CardMaster.Instance.GetLockedCards().Count);

			Click("JukeBoxCollect");
			unlocker.buttonUnlockAd.onClick.Invoke();
			Host.Seconds(4f);
			Assert.Equal(lockedBefore - 1, CardMaster.Instance.GetLockedCards().Count);
			Assert.Single(Game.Master.Player.unlockedCards);
			Assert.Equal("CONTINUE", unlocker.textContinueButton.text);
			unlocker.buttonContinue.onClick.Invoke();
			Host.Frame();
			Assert.Null(GameObject.Find("JukeBoxCollect"));

			Game.Master.EnterStartScene();
			Host.Frames(5);
			Assert.Null(GameObject.Find("JukeBoxCollect"));
			Assert.Empty(Host.Exceptions);
		}

		// A video that finishes when no card is left locked unlocks nothing and gives continue back.
		[Fact]
		public void AVideoWithNoCardLeftLockedLeavesContinueToThePlayer()
		{
			Game.Boot();
			Game.Master.Player.CompleteLevel();
			Game.Master.Player.CompleteLevel();
			Game.Master.EnterStartScene();
			Host.Frames(5);
			Click("JukeBoxCollect");
			Host.Seconds(1.5f);
			foreach (Card card in CardMaster.Instance.GetLockedCards())
			{
				card.Unlock(true);
			}
			Game.Master.unlocker.buttonUnlockAd.onClick.Invoke();
			Host.Seconds(1f);
			Assert.True(Game.Master.unlocker.buttonContinue.gameObject.activeSelf);
			Assert.Equal("SKIP", Game.Master.unlocker.textContinueButton.text);
			Assert.Empty(Host.Exceptions);
		}
	}
}
