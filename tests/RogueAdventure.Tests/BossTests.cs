using System.Collections.Generic;
using NORTEZA.Helpers;
using RogueAdventure.Enemies;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace RogueAdventure.Tests
{
	public class BossTests
	{
		// Waits out the nut boss's intro, takes its health and waits for its death to play out,
		// closing the character unlock window that pauses the game; gives the unlocked name shown.
		static string BeatNutBoss()
		{
			var boss = Object.FindObjectOfType<NutBoss>();
			UIHUDCanvas hud = Singleton<UIHUDCanvas>.Instance;
			hud.textUnlockItemName.text = string.Empty;
			Host.Seconds(4.5f);
			boss.GetComponent<EnemyBossHealth>().TakeDamage(100, DamageType.Projectile, false);
			Lair.Until(() => boss == null || Time.timeScale == 0f, 10);
			string shown = hud.textUnlockItemName.text;
			hud.buttonUnlockContinue.onClick.Invoke();
			Lair.Until(() => boss == null, 10);
			Assert.True(boss == null);
			return shown;
		}

		// The nut boss shows in its intro, then jumps and shoots; beaten it unlocks Billy (the
		// HUD's unlock window shows him), counts the level and shows the exit; beaten again it unlocks
		// Spoopy.
		[Fact]
		public void BeatingTheNutBossUnlocksBillyThenSpoopy()
		{
			Lair.Enter("cw_peanutboss");
			var unlocked = new List<GameMaster.PlayerCharacters>();
			GameMaster.OnCharacterUnlocked += unlocked.Add;
			var boss = Object.FindObjectOfType<NutBoss>();
			Assert.Null(GameObject.Find("Mesh"));
			Host.Seconds(2.5f);
			Assert.NotNull(GameObject.Find("Mesh"));
			Assert.NotNull(GameObject.Find("NutBossInfo"));
			Assert.Equal("BossIntro", GameObject.Find("CameraRig").GetComponent<Animator>().LastTrigger);
			Assert.Empty(boss.GetComponent<Animator>().Triggers);
			Host.Seconds(2);
			Assert.Null(GameObject.Find("NutBossInfo"));
			Assert.Equal("jump", boss.GetComponent<Animator>().LastTrigger);
			Lair.Until(() => Object.FindObjectOfType<EnemyProjectile>() != null, 15);
			Assert.NotNull(Object.FindObjectOfType<EnemyProjectile>());
			Assert.Null(GameObject.Find("BossCompleted"));

			SceneManager.LoadScene("cw_peanutboss");
			Host.Frame();
			Game.Master.SpawnPlayer();
			Assert.Equal("Billy", BeatNutBoss());
			Assert.Equal(new[] { GameMaster.PlayerCharacters.Billy }, unlocked);
			Assert.Equal(1, Game.Master.Player.CompletedLevels);
			Assert.NotNull(GameObject.Find("BossCompleted"));

			SceneManager.LoadScene("cw_peanutboss");
			Host.Frame();
			Game.Master.SpawnPlayer();
			Assert.Equal("Spoopy", BeatNutBoss());
			Assert.Equal(new[] { GameMaster.PlayerCharacters.Billy, GameMaster.PlayerCharacters.Spoopy }, unlocked);
			Assert.True(Game.Master.IsCharacterUnlocked(GameMaster.PlayerCharacters.Spoopy));
			Assert.Empty(Host.Exceptions);
		}

		// The exit the beaten boss leaves takes the player's input, plays "emerge" and enters the
		// outro after its 3 s, once however often the player walks in.
		[Fact]
		public void TheBossExitEntersTheOutroOnce()
		{
			Lair.Enter("cw_peanutboss");
			var scenes = new List<string>();
			GameMaster.OnGameSceneChanged += scenes.Add;
			BeatNutBoss();
			GameObject player = Game.Master.CurrentPlayer;
			var animator = player.GetComponent<PlayerCharacter>().Anim;
			animator.Triggers.Clear();

			Lair.Put(player, 0, 0);
			Host.Frames(2);
			Lair.Put(player, 0, -10);
			Host.Frames(2);
			Lair.Put(player, 0, 0);
			Host.Frames(2);
			Assert.False(player.GetComponent<PlayerMovement>().enabled);
			Assert.Equal(new[] { "emerge" }, animator.Triggers);
			Host.Seconds(2.5f);
			Assert.Empty(scenes);
			Host.Seconds(1);
			Assert.Equal(new[] { "home_inside_outro" }, scenes);
			Assert.Equal("home_inside_outro", Game.Scene);
		}

		// The pollenator wakes when the player walks up, then sprays bullets and raises roots; a
		// stalk's damage is the pollenator's too, and a dead stalk costs it 30 more; when its health is
		// gone it dies, the other stalk with it, and the door shows.
		[Fact]
		public void ThePollenatorDiesWhenItsHealthIsGoneAndItsStalksWithIt()
		{
			Lair.Enter("cw_flowerboss");
			var pollenator = Object.FindObjectOfType<PollenatorHealth>();
			var stalks = Object.FindObjectsOfType<PollenatorStalkHealth>();
			Assert.Equal(320, pollenator.CurrentHealth);
			Game.Move(0, 1, 45);
			Assert.Equal("wakeup", pollenator.GetComponent<Animator>().LastTrigger);
			Lair.Until(() => Object.FindObjectOfType<PollenatorRoot>() != null, 25);
			Assert.NotNull(Object.FindObjectOfType<PollenatorRoot>());
			Assert.Contains("attack_bullethell", pollenator.GetComponent<Animator>().Triggers);

			stalks[0].TakeDamage(60, DamageType.Projectile, false);
			Assert.Equal(260, pollenator.CurrentHealth);
			Lair.Until(() => pollenator.CurrentHealth < 260, 3);
			Assert.Equal(230, pollenator.CurrentHealth);

			int deaths = 0;
			pollenator.OnDeath += dead => deaths++;
			pollenator.TakeDamage(229, DamageType.Projectile, false);
			Assert.False(pollenator.IsDead());
			pollenator.TakeDamage(1, DamageType.Projectile, false);
			Assert.Equal(1, deaths);
			Assert.False(pollenator.GetComponent<Collider>().enabled);
			Lair.Until(() => stalks[1].IsDead(), 3);
			Assert.True(stalks[1].IsDead());
			Assert.NotNull(GameObject.Find("Door"));
			Assert.Equal(1, Game.Master.Player.CompletedLevels);
		}
	}
}
