using System.Collections.Generic;
using System.Linq;
using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using RogueAdventure.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace RogueAdventure.Tests
{
	// The enemies' levels, entered as a run enters them, with the inhaler so the player can shoot.
	// Spawning the player after a level's load is the run's part of GameMaster; here it is done by hand.
	public static class Lair
	{
		public static GameObject Enter(string scene)
		{
			Game.Boot();
			Game.Master.Player.inhalerObtained = true;
			SceneManager.LoadScene(scene);
			Host.Frame();
			Game.Master.SpawnPlayer();
			Host.Frame();
			return Game.Master.CurrentPlayer;
		}

		// The zoo with the named enemy the only one left, the player at (x, z).
		public static GameObject Alone(string name, float x, float z)
		{
			Enter("level_zoo");
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				if (enemy.name != name + "(Clone)")
				{
					Object.Destroy(enemy);
				}
			}
			Put(Game.Master.CurrentPlayer, x, z);
			Host.Frame();
			return GameObject.Find(name + "(Clone)");
		}

		public static void Put(GameObject go, float x, float z)
		{
			go.transform.position = new Vector3(x, 0, z);
		}

		public static int Health
		{
			get { return Game.Master.CurrentSessionAttributes.CurrentHealth; }
		}

		public static IEnumerable<string> Indicators()
		{
			return Object.FindObjectsOfType<UIWorldSpaceIndicator>().Select(i => i.textIndicator.text);
		}

		public static IEnemyMovement Mover(GameObject enemy)
		{
			return enemy.GetComponent<EnemyMovementBehaviour>().CurrentMovement;
		}

		public static Vector3 Velocity(GameObject enemy)
		{
			return enemy.GetComponent<Rigidbody>().velocity;
		}

		// Runs frames until the condition holds, at most the given seconds.
		public static void Until(System.Func<bool> condition, float seconds)
		{
			for (int i = 0; i < seconds * 30 && !condition(); i++)
			{
				Host.Frame();
			}
		}
	}

	public class EnemyTests
	{
		// A shot takes the turret's health away with an indicator and a flash; a crit shows
		// CRIT!; at 0 it dies once (OnDeath, OnEnemyDeath), is gone and leaves one drop of its pool.
		[Fact]
		public void ShotsKillTheTurretOnceAndItLeavesADrop()
		{
			GameObject turret = Lair.Alone("Turret", -14, -5);
			Host.Frames(8);
			var health = turret.GetComponent<EnemyHealth>();
			var deaths = new List<Vector3>();
			int onDeath = 0;
			EnemyHealth.OnEnemyDeath += deaths.Add;
			health.OnDeath += dead => onDeath++;

			Game.Press("AttackUp");
			Lair.Until(() => health.health < 40, 1);
			Assert.InRange(health.health, 16, 32);
			Assert.Contains("-" + (40 - health.health), Lair.Indicators());
			Assert.StartsWith("EnemyFlash", turret.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.name);

			health.TakeDamage(3, DamageType.Projectile, true);
			Assert.Contains("CRIT!", Lair.Indicators());
			Assert.Contains(Object.FindObjectsOfType<UIWorldSpaceIndicator>(), i => i.textIndicator.text == "-3" && i.textIndicator.color == Color.red);

			health.TakeDamage(100, DamageType.Projectile, false);
			health.TakeDamage(100, DamageType.Projectile, false);
			Assert.Equal(1, onDeath);
			Assert.Equal(new[] { turret.transform.position }, deaths);
			string[] drops = { "ExperienceOrbDropper(Clone)", "BulletDrop(Clone)", "HealthDrop(Clone)", "ItemDrop(Clone)", "UnlockDrop(Clone)" };
			Assert.Single(Object.FindObjectsOfType<GameObject>(), go => drops.Contains(go.name));
			Host.Frame();
			Assert.True(turret == null);
			Assert.NotNull(GameObject.Find("EnemyDeathEffect(Clone)"));
			Assert.Empty(Host.Exceptions);
		}

		// DropOnDeath repeats each pool entry by its weight and picks one: 3 to 1 drops about 3 to
		// 1, weight 0 never.
		[Fact]
		public void TheDropPoolPicksByWeight()
		{
			Lair.Enter("level_zoo");
			for (int i = 0; i < 200; i++)
			{
				GameObject enemy = Object.Instantiate(World.CrawlerPrefab);
				enemy.GetComponent<DropOnDeath>().dropPool = new List<WeightedSpawnData>
				{
					new WeightedSpawnData { objectToSpawn = World.BulletDropPrefab, weight = 3 },
					new WeightedSpawnData { objectToSpawn = World.ExperienceOrbDropperPrefab, weight = 0 },
					new WeightedSpawnData { objectToSpawn = World.ItemDropPrefab, weight = 1 }
				};
				enemy.GetComponent<EnemyHealth>().TakeDamage(100, DamageType.Projectile, false);
			}
			Assert.InRange(Object.FindObjectsOfType<Objects.BulletDrop>().Length, 120, 180);
			Assert.Equal(200 - Object.FindObjectsOfType<Objects.BulletDrop>().Length, Object.FindObjectsOfType<Objects.ItemDrop>().Length);
			Assert.Empty(Object.FindObjectsOfType<DropExperienceOrbs>());
		}

		// The mayfly's kill timer kills it after its 30 s and drops nothing; one that leaves the
		// -20..20 square dies of EnemyAreaSelfDestruct, and that death drops.
		[Fact]
		public void TheKillTimerKillsWithoutADropAndLeavingTheAreaKills()
		{
			GameObject mayfly = Lair.Alone("Mayfly", 0, -14);
			var pool = new List<WeightedSpawnData> { new WeightedSpawnData { objectToSpawn = World.BulletDropPrefab, weight = 1 } };
			mayfly.GetComponent<DropOnDeath>().dropPool = pool;
			int deaths = 0;
			mayfly.GetComponent<EnemyHealth>().OnDeath += dead => deaths++;
			Host.Seconds(29);
			Assert.True(mayfly != null);
			Host.Seconds(1.5f);
			Assert.True(mayfly == null);
			Assert.Equal(1, deaths);
			Assert.Empty(Object.FindObjectsOfType<Objects.BulletDrop>());

			GameObject stray = Object.Instantiate(World.MayflyPrefab, new Vector3(21, 0, 0), Quaternion.identity);
			stray.GetComponent<DropOnDeath>().dropPool = pool;
			Host.Frames(2);
			Assert.True(stray == null);
			Assert.Single(Object.FindObjectsOfType<Objects.BulletDrop>());
		}

		// With the Beans card a dying enemy bursts into four of the player's shots, one each way.
		[Fact]
		public void BeansMakesADyingEnemyBurstIntoFourShots()
		{
			GameObject crawler = Lair.Alone("Crawler", 0, -14);
			Card beans = CardMaster.Instance.GetCard(Card.CardType.Beans);
			beans.Unlock(true);
			beans.ActivateCard();

			crawler.GetComponent<EnemyHealth>().TakeDamage(100, DamageType.Projectile, false);
			Vector3[] ways = Object.FindObjectsOfType<PlayerProjectile>().Select(p => p.transform.forward).ToArray();
			Assert.Equal(4, ways.Length);
			foreach (Vector3 way in new[] { Vector3.right, Vector3.left, Vector3.forward, Vector3.back })
			{
				Assert.Contains(ways, w => Vector3.Distance(w, way) < 0.01f);
			}
		}

		// A shot crate explodes once: one explosion, one sound and one death event, its collider
		// off, later hits nothing.
		[Fact]
		public void AShotCrateExplodesOnce()
		{
			var crate = Lair.Alone("Crate", -3, -10).GetComponent<Fractured>();
			int deaths = 0;
			((IDamageable)crate).OnDeath += dead => deaths++;
			Host.Frames(8);
			Game.Press("AttackUp");
			Lair.Until(() => crate.IsDead(), 1);
			Assert.Equal(1, crate.GetComponent<FracturedObject>().explosions);
			crate.TakeDamage(10, DamageType.Projectile, false);

			Assert.Equal(1, crate.GetComponent<FracturedObject>().explosions);
			Assert.Single(crate.GetComponent<AudioSource>().OneShots);
			Assert.Equal(1, deaths);
			Assert.False(crate.GetComponent<Collider>().enabled);
			Assert.True(crate.IsDead());
		}

		// In the zoo each mover moves its way - along an axis, one of eight ways, a
		// diagonal, or freely - and the static turret and flower stay put.
		[Fact]
		public void EachMoverMovesItsWayAndTheStaticOnesStay()
		{
			Lair.Enter("level_zoo");
			var start = GameObject.FindGameObjectsWithTag("Enemy").ToDictionary(e => e, e => e.transform.position);
			Host.Seconds(1);

			foreach (var pair in start)
			{
				bool moved = Vector3.Distance(pair.Key.transform.position, pair.Value) > 0.5f;
				Assert.True(moved == !new[] { "Turret(Clone)", "Flower(Clone)", "Crate(Clone)" }.Contains(pair.Key.name), pair.Key.name);
			}
			Vector3 axis = Lair.Mover(GameObject.Find("Crawler(Clone)")).GetCurrentDirection();
			Assert.Equal(1f, Mathf.Abs(axis.x) + Mathf.Abs(axis.z));
			Vector3 diagonal = Lair.Mover(GameObject.Find("Porcupine(Clone)")).GetCurrentDirection();
			Assert.Equal(new Vector3(1, 0, 1), new Vector3(Mathf.Abs(diagonal.x), 0, Mathf.Abs(diagonal.z)));
		}

		// A WallToWall mover in its lane runs to the lane's end and turns straight back.
		[Fact]
		public void AWallToWallMoverTurnsBackAtTheEndOfItsLane()
		{
			GameObject crawler = Lair.Alone("Crawler", 0, -14);
			IEnemyMovement movement = Lair.Mover(crawler);
			Vector3 way = movement.GetCurrentDirection();
			Lair.Until(() => movement.GetCurrentDirection() != way, 10);
			Host.Frame();
			Assert.Equal(-way, movement.GetCurrentDirection());
			Assert.InRange(Mathf.Abs(crawler.transform.position.x), 15.5f, 17f);
			Assert.Equal(16.5f, crawler.transform.position.z, 2);
		}

		// The charger walks at its speed and charges at twice it down an axis with the player in sight.
		[Fact]
		public void TheChargerChargesAlongAnAxisAtThePlayer()
		{
			GameObject charger = Lair.Alone("Charger", 5, -8);
			Lair.Put(charger, 0, 0);
			Host.Frames(3);
			Assert.Equal(2.5f, Lair.Velocity(charger).magnitude, 2);

			Lair.Put(Game.Master.CurrentPlayer, 0, -8);
			Host.Frames(3);
			Assert.Equal(new Vector3(0, 0, -5), Lair.Velocity(charger));
		}

		// FreeMovementFollow heads for the player within its follow distance (6), and not from
		// farther away.
		[Fact]
		public void TheFollowerFollowsThePlayerOnlyWithinItsDistance()
		{
			GameObject follower = Lair.Alone("Follower", 0, -14);
			System.Func<float> offPlayer = () => Vector3.Distance(Lair.Velocity(follower).normalized, (Game.Master.CurrentPlayer.transform.position - follower.transform.position).normalized);
			Lair.Put(follower, 0, 0);
			for (int i = 0; i < 30; i++)
			{
				Host.Frame();
				Assert.True(offPlayer() > 0.0001f);
			}

			Lair.Put(follower, 0, -9);
			Host.Frame();
			Assert.True(offPlayer() < 0.0001f);
			Host.Seconds(0.5f);
			Assert.True(follower.transform.position.z < -10);
		}

		// Stun stops a mover for its time, under a stun effect, and then it moves on.
		[Fact]
		public void AStunStopsAMoverForItsTime()
		{
			GameObject porcupine = Lair.Alone("Porcupine", 0, -14);
			Host.Frame();
			porcupine.GetComponent<EnemyMovementBehaviour>().Stun(1f);
			Assert.NotNull(GameObject.Find("StunEffect(Clone)"));
			Host.Seconds(0.9f);
			Assert.False(Lair.Mover(porcupine).IsMoving());
			Assert.Equal(Vector3.zero, Lair.Velocity(porcupine));
			Host.Seconds(0.2f);
			Assert.True(Lair.Mover(porcupine).IsMoving());
			Assert.NotEqual(Vector3.zero, Lair.Velocity(porcupine));
		}

		// A Lure pulls every moving enemy to it for 2 s, then each gets its own movement back; the
		// static turret is left alone.
		[Fact]
		public void ALurePullsMovingEnemiesAndLetsThemGo()
		{
			Lair.Enter("level_zoo");
			GameObject slimey = GameObject.Find("Slimey(Clone)");
			GameObject turret = GameObject.Find("Turret(Clone)");
			Object.Instantiate(World.LurePrefab, new Vector3(-6, 0, 2), Quaternion.identity);
			Assert.IsType<FreeMovementFollow>(Lair.Mover(slimey));
			Assert.IsType<StaticMovement>(Lair.Mover(turret));
			float before = Vector3.Distance(slimey.transform.position, new Vector3(-6, 0, 2));
			Host.Seconds(1);
			Assert.True(Vector3.Distance(slimey.transform.position, new Vector3(-6, 0, 2)) < before - 1.5f);

			Host.Seconds(1.1f);
			Assert.IsType<WallToWallEightDirMovement>(Lair.Mover(slimey));
			Assert.True(Lair.Mover(slimey).IsMoving());
			Assert.Null(GameObject.Find("Lure(Clone)"));
		}

		// A follower running into the player hits for its damage, plays its attack and stops
		// 1.5 s; a porcupine's hit turns it round and stops it 0.5 s.
		[Fact]
		public void ContactDamageHitsThePlayerAndStopsTheEnemy()
		{
			GameObject follower = Lair.Alone("Follower", 0, -14);
			Lair.Put(follower, 0, -11);
			Lair.Until(() => Lair.Health < 3, 2);
			Assert.Equal(2, Lair.Health);
			Assert.Equal("attack", follower.GetComponent<Animator>().LastTrigger);
			Host.Seconds(1.4f);
			Assert.False(Lair.Mover(follower).IsMoving());
			Host.Seconds(0.2f);
			Assert.True(Lair.Mover(follower).IsMoving());

			GameObject porcupine = Object.Instantiate(World.PorcupinePrefab, new Vector3(-10, 0, 5), Quaternion.identity);
			Host.Frames(2);
			Vector3 way = Lair.Mover(porcupine).GetCurrentDirection();
			Vector3 ahead = porcupine.transform.position + way.normalized * 1.2f;
			Lair.Put(Game.Master.CurrentPlayer, ahead.x, ahead.z);
			Host.Seconds(0.3f);
			Assert.Equal(-way, Lair.Mover(porcupine).GetCurrentDirection());
			Assert.False(Lair.Mover(porcupine).IsMoving());
			Host.Seconds(0.5f);
			Assert.True(Lair.Mover(porcupine).IsMoving());
		}

		// The turret fires only down an axis with nothing between it and the player; its bullet
		// hurts the player and dies, and a bullet that meets a wall dies without harm.
		[Fact]
		public void TheTurretFiresOnlyDownAClearAxisAndItsBulletHurts()
		{
			GameObject turret = Lair.Alone("Turret", -9, -5);
			Host.Seconds(2);
			Assert.Empty(Object.FindObjectsOfType<EnemyProjectile>());

			var wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("World_Walls") };
			wall.transform.position = new Vector3(-14, 0.5f, -3);
			wall.AddComponent<BoxCollider>().size = new Vector3(2, 3, 1);
			Lair.Put(Game.Master.CurrentPlayer, -14, -6);
			Host.Seconds(2);
			Assert.Empty(Object.FindObjectsOfType<EnemyProjectile>());

			Object.Destroy(wall);
			Lair.Until(() => Object.FindObjectOfType<EnemyProjectile>() != null, 2);
			EnemyProjectile bullet = Object.FindObjectOfType<EnemyProjectile>();
			Assert.True(Vector3.Distance(Vector3.back, turret.transform.forward) < 0.01f);
			Assert.Equal(3, Lair.Health);
			Host.Seconds(1);
			Assert.Equal(2, Lair.Health);
			Assert.True(bullet == null);

			bullet = Object.Instantiate(World.EnemyBulletPrefab, new Vector3(0, 0.6f, 14), Quaternion.identity).GetComponent<EnemyProjectile>();
			Host.Seconds(1);
			Assert.True(bullet == null);
			Assert.Equal(2, Lair.Health);
		}

		// The turkey stops and spits at a player in reach and sight, and walks on once out of reach.
		[Fact]
		public void TheTurkeyStopsToSpitAtAPlayerInReach()
		{
			GameObject turkey = Lair.Alone("Turkey", 0, -14);
			Lair.Put(turkey, 0, -9);
			Lair.Until(() => Object.FindObjectOfType<EnemyProjectile>() != null, 3);
			Assert.NotNull(Object.FindObjectOfType<EnemyProjectile>());
			Assert.False(Lair.Mover(turkey).IsMoving());
			Assert.Equal("attack", turkey.GetComponent<Animator>().LastTrigger);
			Host.Seconds(1);
			Assert.Equal(2, Lair.Health);

			Lair.Put(Game.Master.CurrentPlayer, 15, 15);
			Host.Seconds(1.5f);
			Assert.True(Lair.Mover(turkey).IsMoving());
		}

		// The porcupine that sees the player ahead turns its back and, after its delay, shoots a spike
		// from there at the player.
		[Fact]
		public void ThePorcupineTurnsItsBackAndSpikesThePlayer()
		{
			GameObject porcupine = Lair.Alone("Porcupine", 0, -14);
			Lair.Put(porcupine, -10, 0);
			Host.Frame();
			Vector3 way = Lair.Mover(porcupine).GetCurrentDirection();
			Vector3 ahead = porcupine.transform.position + way.normalized * 5;
			Lair.Put(Game.Master.CurrentPlayer, ahead.x, ahead.z);
			Host.Frames(2);
			Assert.Equal(-way, Lair.Mover(porcupine).GetCurrentDirection());
			Lair.Until(() => Object.FindObjectOfType<EnemyProjectile>() != null, 1);
			Assert.True(Vector3.Distance(way.normalized, Object.FindObjectOfType<EnemyProjectile>().transform.forward) < 0.01f);
			Host.Seconds(1);
			Assert.Equal(2, Lair.Health);
		}

		// The slimey stops from time to time and its attack leaves a slime puddle where it stands.
		[Fact]
		public void TheSlimeyStopsToDropSlime()
		{
			GameObject slimey = Lair.Alone("Slimey", 0, -14);
			Lair.Until(() => slimey.GetComponent<Animator>().LastTrigger == "attack", 7);
			Assert.False(Lair.Mover(slimey).IsMoving());
			Assert.Equal(0.5f, slimey.GetComponent<Animator>().speed);
			Lair.Until(() => GameObject.Find("Slime(Clone)") != null, 1.5f);
			Assert.True(Vector3.Distance(slimey.transform.position, GameObject.Find("Slime(Clone)").transform.position) < 0.01f);
			Host.Seconds(1.5f);
			Assert.Equal(1f, slimey.GetComponent<Animator>().speed);
			Assert.True(Lair.Mover(slimey).IsMoving());
		}

		// The flower attacks when the player comes within its radius and sows its seeds, which lay
		// pollen where they land near it, once until the player has left and come back.
		[Fact]
		public void TheFlowerSowsWhenThePlayerComesNear()
		{
			GameObject flower = Lair.Alone("Flower", 8, 5);
			var seeds = flower.GetComponent<FlowerAttack>().flowerSeed.GetComponent<ParticleSystem>();
			Assert.Empty(flower.GetComponent<Animator>().Triggers);
			Lair.Put(Game.Master.CurrentPlayer, 8, 8);
			Host.Seconds(1);
			Assert.Equal(new[] { "attack" }, flower.GetComponent<Animator>().Triggers);
			Assert.Equal(3, seeds.EmittedCount);
			Lair.Put(Game.Master.CurrentPlayer, 9, 8);
			Host.Seconds(1);
			Assert.Single(flower.GetComponent<Animator>().Triggers);
			Assert.Equal(3, Object.FindObjectsOfType<DisorientPlayerTrigger>().Count(p => Vector3.Distance(p.transform.position, flower.transform.position) < 3));
			Lair.Put(Game.Master.CurrentPlayer, 8, 0);
			Host.Frames(2);
			Lair.Put(Game.Master.CurrentPlayer, 8, 8);
			Host.Seconds(1);
			Assert.Equal(6, seeds.EmittedCount);
		}

		// Shots pass the triggers that sense the player: one from outside the flower's sphere hits it.
		[Fact]
		public void ShotsPassTheFlowersSensingSphere()
		{
			GameObject flower = Lair.Alone("Flower", 8, 3);
			Host.Frames(8);
			Game.Press("AttackUp");
			Host.Seconds(1);
			Assert.True(flower.GetComponent<EnemyHealth>().health < 30);
		}

		// The player's traps: slime slows the player (to the 4.5 floor) for 5 s and goes, pollen
		// disorients and goes, thorns hurt on each entry and stay.
		[Fact]
		public void TrapsHurtDisorientAndSlowThePlayerOnEntry()
		{
			Lair.Alone("Crate", 0, -14);
			GameObject player = Game.Master.CurrentPlayer;
			float speed = Game.Master.CurrentSessionAttributes.MovementSpeed;
			Object.Instantiate(World.SlimePrefab, new Vector3(0, 0, -14), Quaternion.identity);
			Host.Frames(2);
			Assert.Equal(4.5f, Game.Master.CurrentSessionAttributes.MovementSpeed);
			Assert.Null(GameObject.Find("Slime(Clone)"));
			Host.Seconds(5);
			Assert.Equal(speed, Game.Master.CurrentSessionAttributes.MovementSpeed);

			Lair.Put(player, -6, -12);
			Host.Frames(2);
			Assert.True(player.GetComponent<PlayerTemporaryItems>().IsActive(TemporaryItem.E_TemporaryItems.Disoriented));
			Assert.Null(GameObject.Find("Pollen(Clone)"));

			Lair.Put(player, 5, -11);
			Host.Frames(2);
			Lair.Put(player, 0, -14);
			Host.Seconds(1.5f);
			Lair.Put(player, 5, -11);
			Host.Frames(2);
			Assert.Equal(1, Lair.Health);
			Assert.NotNull(GameObject.Find("Thorns(Clone)"));
		}

		// The laxative bomb leaves the player be and hurts the first enemy that walks in, by 5..10.
		[Fact]
		public void TheLaxativeBombHurtsOnlyEnemies()
		{
			GameObject slimey = Lair.Alone("Slimey", 0, -14);
			GameObject bomb = Object.Instantiate(World.DefecationObjectPrefab, new Vector3(0, 0.5f, -14), Quaternion.identity);
			Host.Frames(3);
			Assert.True(bomb != null);
			Assert.Equal(3, Lair.Health);

			Lair.Put(bomb, slimey.transform.position.x, slimey.transform.position.z);
			Host.Frames(2);
			Assert.True(bomb == null);
			Assert.InRange(slimey.GetComponent<EnemyHealth>().health, 20, 25);
		}

		// The wisp comes when the player spawns and flies toward the player; the turret in its way
		// loses 5 health and the wisp is gone.
		[Fact]
		public void TheWispFliesAtThePlayerAndHurtsTheTurretOnItsWay()
		{
			GameObject player = Lair.Enter("level_zoo");
			GameObject wisp = GameObject.Find("Wisp(Clone)");
			var turret = GameObject.Find("Turret(Clone)").GetComponent<EnemyHealth>();
			float distance = Vector3.Distance(wisp.transform.position, player.transform.position);
			Host.Frames(10);
			Assert.True(Vector3.Distance(wisp.transform.position, player.transform.position) < distance - 0.5f);
			Lair.Until(() => wisp == null, 3);
			Assert.True(wisp == null);
			Assert.Equal(35, turret.health);
		}

		// A peanut bomb hurts the player when it lands within 1.5 of them and not farther; its blast
		// stays behind a moment.
		[Fact]
		public void APeanutBombHurtsOnlyWithinItsDistance()
		{
			Lair.Alone("Crate", 0, -14);
			Object.Instantiate(World.PeanutBombPrefab, new Vector3(3, 0, -14), Quaternion.identity);
			Host.Seconds(1.6f);
			Assert.Equal(3, Lair.Health);
			Assert.NotNull(GameObject.Find("Explosion"));

			Object.Instantiate(World.PeanutBombPrefab, new Vector3(1, 0, -14), Quaternion.identity);
			Host.Seconds(1.6f);
			Assert.Equal(2, Lair.Health);
			Assert.Null(GameObject.Find("PeanutBomb(Clone)"));
		}
	}
}
