using System.Linq;
using NORTEZA.Helpers;
using RogueAdventure.Cards;
using RogueAdventure.Example;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RogueAdventure.Tests
{
	public class DeathAndPauseTests
	{
		static void Click(string name)
		{
			Program.Run(new[] { "click", name });
		}

		static void Die()
		{
			Game.Master.CurrentPlayer.GetComponent<PlayerHealth>().TakeDamage(Game.Master.CurrentSessionAttributes.CurrentHealth, DamageType.Collision, false);
			Host.Seconds(2.5f);
		}

		// Damage takes health away; at 0 the player stops, plays "dead" and the respawn
		// window opens; Respawn pays the cost, raises it by 50 and restarts the level with a new
		// player; without the vaccine only Return home is left, which fades to the death scene and
		// then the stats.
		[Fact]
		public void DeathOffersARespawnForItsCostAndReturnHomeEndsInTheStats()
		{
			Game.Boot();
			Game.Master.PlayNextLevel();
			Host.Frames(3);
			GameObject player = Game.Master.CurrentPlayer;
			player.GetComponent<PlayerHealth>().TakeDamage(1, DamageType.Collision, false);
			Assert.Equal(2, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Host.Seconds(1.5f);

			Game.Master.CurrentSessionAttributes.AddVaccine(150);
			Die();
			UIHUDCanvas hud = Singleton<UIHUDCanvas>.Instance;
			Assert.Contains("dead", player.GetComponent<PlayerCharacter>().Anim.Triggers);
			Assert.False(player.GetComponent<PlayerMovement>().enabled);
			Assert.Equal(hud.respawnVisiblePosition, hud.rtRespawnWindow.anchoredPosition);
			Assert.Equal("100", hud.textRespawnCost.text);

			Click("Respawn");
			Host.Frames(3);
			Assert.Equal("level_waves", Game.Scene);
			Assert.True(Game.Master.CurrentPlayer != null && Game.Master.CurrentPlayer != player);
			Assert.Equal(3, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Equal(50, Game.Master.CurrentSessionAttributes.VaccineCollected);
			Assert.Equal(150, Game.Master.CurrentSessionAttributes.RespawnCost);

			Die();
			Assert.False(hud.respawnWindowButtonRespawn.interactable);
			Click("ReturnHome");
			Host.Seconds(2.5f);
			Assert.Equal("deathscene", Game.Scene);
			Host.Seconds(3.5f);
			Assert.Equal("stats", Game.Scene);
			Assert.Empty(Host.Exceptions);
		}

		// In the store the pause action is ignored; in a level it stops time and opens the
		// menu with the respawn cost and the cards; Respawn is refused without the vaccine and
		// Resume goes on; with it Respawn restarts the level; End journey starts a new game.
		[Fact]
		public void PauseStopsTimeAndItsMenuRespawnsOnlyForTheVaccine()
		{
			Game.Boot();
			UIMenuCanvas menu = Object.FindObjectOfType<UIMenuCanvas>();
			Game.Master.EnterStore();
			Host.Frames(3);
			Game.Press("Pause");
			Assert.Equal(1, Time.timeScale);
			Assert.False(menu.menuPanel.gameObject.activeSelf);

			foreach (Card card in CardMaster.Instance.AllCards.Where(card => !card.IsLocked).Skip(1).ToList())
			{
				card.Locked();
			}
			Click("StoreContinue");
			Host.Frames(3);
			Game.Press("Pause");
			Assert.Equal(0, Time.timeScale);
			Assert.True(menu.menuPanel.gameObject.activeSelf);
			Assert.Equal("RESPAWN (Cost: 100)", menu.rtMainMenu.GetComponent<UIMainMenu>().textRespawnButton.text);
			var items = menu.menuPanel.GetComponent<PauseScreenItems>();
			Assert.Equal(items.colorNormal, items.items[0].GetChild(0).GetComponent<Image>().color);
			Assert.Same(items.lockedSprite, items.items[1].GetChild(0).GetComponent<Image>().sprite);

			Click("MenuRespawn");
			Assert.Equal(0, Time.timeScale);
			Click("Resume");
			Assert.Equal(1, Time.timeScale);
			Assert.False(menu.menuPanel.gameObject.activeSelf);

			GameObject player = Game.Master.CurrentPlayer;
			Game.Master.CurrentSessionAttributes.AddVaccine(100);
			Game.Press("Pause");
			Click("MenuRespawn");
			Host.Frames(3);
			Assert.Equal(1, Time.timeScale);
			Assert.True(Game.Master.CurrentPlayer != null && Game.Master.CurrentPlayer != player);
			Assert.Equal(0, Game.Master.CurrentSessionAttributes.VaccineCollected);
			Assert.Equal(150, Game.Master.CurrentSessionAttributes.RespawnCost);

			Game.Press("Pause");
			Click("EndJourney");
			Host.Frames(3);
			Assert.Equal("home_inside", Game.Scene);
			Assert.Equal(1, Time.timeScale);
			Assert.Empty(Host.Exceptions);
		}
	}
}
