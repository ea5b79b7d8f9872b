using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using RogueAdventure.Example;
using RogueAdventure.UI;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	// The player shooting and being hurt.
	public class CombatTests
	{
		// A target built from the game's EnemyHealth: tagged and layered Enemy, a 1 x 2 x 1 box.
		public static EnemyHealth Enemy(Vector3 position)
		{
			GameObject go = World.Make("Enemy", null, position);
			go.tag = "Enemy";
			go.layer = LayerMask.NameToLayer("Enemy");
			World.Box(go, new Vector3(1, 2, 1), false).center = Vector3.up;
			var health = go.AddComponent<EnemyHealth>();
			health.health = 1000;
			return health;
		}

		static string Recharge
		{
			get { return UIHUDCanvas.Instance.currentRechargeText.text; }
		}

		// AttackUp sends a projectile from the muzzle going +z and takes one charge.
		[Fact]
		public void AttackUpShootsAProjectileForward()
		{
			PlayerTests.AtHome();
			Game.Press("AttackUp");
			PlayerProjectile projectile = Assert.Single(Object.FindObjectsOfType<PlayerProjectile>());
			Assert.Equal(new Vector3(0, 0, 15), projectile.GetComponent<Rigidbody>().velocity);
			Assert.True(projectile.transform.position.z > 1f);
			Assert.Contains("shoot", Game.Master.CurrentPlayer.GetComponent<PlayerCharacter>().Anim.Triggers);
			Assert.Equal("3/4", Recharge);
		}

		// The charges run out into a reload of the recharge time, which ends READY; Reload
		// starts one early; no shot leaves while reloading.
		[Fact]
		public void ChargesRunOutIntoAReloadAndReloadStartsOneEarly()
		{
			PlayerTests.AtHome();
			for (int i = 0; i < 4; i++)
			{
				Game.Press("AttackDown");
				Host.Seconds(0.3f);
			}
			Assert.Equal("RELOADING", Recharge);
			Host.Seconds(0.3f);
			Game.Press("AttackDown");
			Assert.Empty(Object.FindObjectsOfType<PlayerProjectile>());
			Host.Seconds(0.5f);
			Assert.Equal("4/4", Recharge);
			Assert.Contains(Object.FindObjectsOfType<UIWorldSpaceIndicator>(), i => i.textIndicator.text == "READY!");

			Game.Press("AttackDown");
			Assert.Equal("3/4", Recharge);
			Game.Press("Reload");
			Assert.Equal("RELOADING", Recharge);
			Host.Seconds(1.1f);
			Assert.Equal("4/4", Recharge);
		}

		// The aimed enemy is highlighted; each hit deals the session's min..max times the
		// multiplier, a crit twice that; a shot ends on the first enemy unless Vaseline lets it
		// through.
		[Fact]
		public void AimedEnemiesTakeTheSessionsDamageAndVaselinePierces()
		{
			PlayerTests.AtHome();
			SessionAttributes session = Game.Master.CurrentSessionAttributes;
			session.CritChance = 0;
			session.DamageMultiplier = 1.5f;
			EnemyHealth near = Enemy(new Vector3(0, 0, 3));
			EnemyHealth far = Enemy(new Vector3(0, 0, 5));
			var aimed = near.gameObject.AddComponent<HighlightWhenAimed>();
			aimed.characterRenderer = near.gameObject.AddComponent<MeshRenderer>();
			aimed.aimedOutlineColor = Color.red;
			Host.Frame();
			Assert.Equal(Color.red, aimed.characterRenderer.material.GetColor("_OutlineColor"));

			int last = near.health;
			for (int i = 0; i < 3; i++)
			{
				Game.Press("AttackUp");
				Host.Seconds(0.3f);
				Assert.InRange(last - near.health, 12, 18);
				last = near.health;
			}
			Assert.Equal(1000, far.health);

			session.CritChance = 1;
			Game.Press("Reload");
			Host.Seconds(1.1f);
			CardEffectTests.Activate(Card.CardType.Vaseline);
			Game.Press("AttackUp");
			Host.Seconds(0.3f);
			Assert.InRange(last - near.health, 24, 36);
			Assert.InRange(1000 - far.health, 24, 36);
			Assert.Empty(Host.Exceptions);
		}

		// A shot that hits nothing goes the session's range (Bob: 8) and then ends.
		[Fact]
		public void AProjectileEndsPastItsRange()
		{
			PlayerTests.AtHome();
			Game.Press("AttackDown");
			Host.Frames(11);
			PlayerProjectile projectile = Assert.Single(Object.FindObjectsOfType<PlayerProjectile>());
			Assert.True(projectile.transform.position.z < -6f);
			Host.Frames(5);
			Assert.Empty(Object.FindObjectsOfType<PlayerProjectile>());
		}

		// A hit takes health away and shows it; another within the 1 s invulnerability
		// window does nothing; one after it counts. With a shorter window, a hit during the last
		// one's flash leaves the flash material its texture.
		[Fact]
		public void DamageLowersHealthOncePerInvulnerabilityWindow()
		{
			GameObject player = PlayerTests.AtHome();
			Material flash = player.GetComponent<PlayerEffects>().materialToFlash;
			Texture texture = flash.mainTexture;
			PlayerTests.TriggerAtPlayer<DamagePlayerTrigger>();
			Assert.Equal(2, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Equal("2", UIHUDCanvas.Instance.currentHealth.text);
			PlayerTests.TriggerAtPlayer<DamagePlayerTrigger>();
			Assert.Equal(2, Game.Master.CurrentSessionAttributes.CurrentHealth);

			Host.Seconds(1);
			PlayerTests.TriggerAtPlayer<DamagePlayerTrigger>();
			Assert.Equal(1, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Equal("1", UIHUDCanvas.Instance.currentHealth.text);

			Game.Master.CurrentSessionAttributes.CurrentHealth = 3;
			Game.Master.CurrentSessionAttributes.TakeDamageInvulnerabilityTime = 0.1f;
			Host.Seconds(1);
			player.GetComponent<PlayerHealth>().TakeDamage(1, DamageType.Projectile, false);
			Host.Frames(7);
			Assert.Null(flash.mainTexture);
			player.GetComponent<PlayerHealth>().TakeDamage(1, DamageType.Projectile, false);
			Host.Seconds(1);
			Assert.Equal(1, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Assert.Same(texture, flash.mainTexture);
		}

		// With Antihistamine the vaccination shield takes the first hit of each spawn;
		// Sweet Poison blocks collision damage but not a projectile's.
		[Fact]
		public void TheShieldAndSweetPoisonBlockHits()
		{
			PlayerTests.AtHome();
			CardEffectTests.Activate(Card.CardType.Antihistamine);
			Game.Master.EnterHome();
			Host.Seconds(1);
			var health = Game.Master.CurrentPlayer.GetComponent<PlayerHealth>();
			bool depleted = false;
			health.OnVaccinationDepleted += () => depleted = true;
			health.TakeDamage(1, DamageType.Projectile, false);
			Assert.True(depleted);
			Assert.Equal(3, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Host.Seconds(1);
			health.TakeDamage(1, DamageType.Projectile, false);
			Assert.Equal(2, Game.Master.CurrentSessionAttributes.CurrentHealth);

			Host.Seconds(1);
			CardEffectTests.Activate(Card.CardType.SweetPoison);
			health.TakeDamage(1, DamageType.Collision, false);
			Assert.Equal(2, Game.Master.CurrentSessionAttributes.CurrentHealth);
			health.TakeDamage(1, DamageType.Projectile, false);
			Assert.Equal(1, Game.Master.CurrentSessionAttributes.CurrentHealth);
		}
	}
}
