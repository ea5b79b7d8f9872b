/*
 * Checks boot, home travel and saving, each test starting from Game.Boot and moving time on with
 * Host.Seconds or Host.Frames. Booting lands the player in home_inside with the HUD shown, and
 * reloading the init scene keeps the single GameMaster and HUD. Walking out and back raises
 * OnGameSceneChanged once per scene. Rebooting from the same persistent folder reads back what the
 * first run unlocked.
 */
using System.Collections.Generic;
using NORTEZA.Helpers;
using RogueAdventure.Cards;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace RogueAdventure.Tests
{
	public class BootTests
	{
		// The init scene's GameMaster loads the data, the HUD and home, and spawns the player.
		[Fact]
		public void BootEntersHomeWithThePlayerAtItsSpawn()
		{
			Game.Boot();
			// The 1.5 s wait lets the scene loads and the player spawn finish before anything is
			// checked.
			Host.Seconds(1.5f);

			Assert.Equal("home_inside", Game.Scene);
			Assert.Equal(GameMaster.PlayerCharacters.Bob, Game.Master.CurrentPlayerCharacter);
			GameObject player = Game.Master.CurrentPlayer;
			Vector3 spawn = GameObject.Find("PlayerSpawn").transform.position;
			// Only x and z are compared, to two decimal places; the height is left unchecked.
			Assert.Equal(spawn.x, player.transform.position.x, 2);
			Assert.Equal(spawn.z, player.transform.position.z, 2);
			Assert.Contains("emerge", player.GetComponent<PlayerCharacter>().Anim.Triggers);
			UIHUDCanvas hud = Singleton<UIHUDCanvas>.Instance;
			Assert.Equal(hud.topHUDVisiblePosition, hud.rtTopHUD.anchoredPosition);
			Assert.Equal("3", hud.currentHealth.text);
			Assert.Empty(Host.Exceptions);

			// A second load of init must keep the first GameMaster and leave exactly one
			// GameMaster and one UIHUDCanvas.
			GameMaster first = Game.Master;
			SceneManager.LoadScene("init");
			Host.Frames(5);
			Assert.Same(first, Game.Master);
			Assert.Single(Object.FindObjectsOfType<GameMaster>());
			Assert.Single(Object.FindObjectsOfType<UIHUDCanvas>());
		}

		// The way out of the house loads the yard, the yard's door loads the house, once each.
		[Fact]
		public void LeavingAndReturningHomeLoadsEachSceneOnceWithThePlayer()
		{
			Game.Boot();
			Game.Master.Player.inhalerObtained = true;
			Game.Master.EnterHome();
			Host.Frames(5);
			var scenes = new List<string>();
			// Subscribing only after the home load keeps that load out of the list, so it starts
			// empty.
			GameMaster.OnGameSceneChanged += scenes.Add;

			Game.Move(-1, 0, 60);
			// A list holding just home_yard shows the walk changed scene exactly once.
			Assert.Equal(new[] { "home_yard" }, scenes);
			Assert.Equal("home_yard", Game.Scene);
			Assert.True(Game.Master.CurrentPlayer != null);

			Game.Move(1, 0, 90);
			Assert.Equal(new[] { "home_yard", "home_inside" }, scenes);
			Assert.True(Game.Master.CurrentPlayer != null);
		}

		// The unlocks, the characters and the inhaler are read back after a restart; with no
		// file a new PlayerData is made.
		[Fact]
		public void PlayerDataSurvivesARestart()
		{
			Game.Boot();
			string folder = Application.persistentDataPath;
			// A fresh boot with no saved file starts with no unlocked cards and no inhaler.
			Assert.Empty(Game.Master.Player.unlockedCards);
			Assert.False(Game.Master.Player.inhalerObtained);

			Game.Master.Player.inhalerObtained = true;
			CardMaster.Instance.GetCard(Card.CardType.Vaseline).Unlock();
			Game.Master.UnlockCharacter(GameMaster.PlayerCharacters.Billy, true);

			// Booting again from the same folder must read back the card, the character and the
			// inhaler set above.
			Game.Boot(folder);
			Assert.Contains((int)Card.CardType.Vaseline, Game.Master.Player.unlockedCards);
			Assert.False(CardMaster.Instance.GetCard(Card.CardType.Vaseline).IsLocked);
			// Radio stays locked, so only the card that was unlocked comes back unlocked.
			Assert.True(CardMaster.Instance.GetCard(Card.CardType.Radio).IsLocked);
			Assert.True(Game.Master.IsCharacterUnlocked(GameMaster.PlayerCharacters.Billy));
			Assert.True(Game.Master.Player.inhalerObtained);
		}
	}
}
