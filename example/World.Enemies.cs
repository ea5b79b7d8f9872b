/*
 * The enemies and the boss levels. The prefabs: an enemy of each movement type with its attack
 * (contact damage, the turret's, porcupine's and turkey's shots, the flower's seeds, the slimey's
 * drop), health, hit effects and a weighted drop; a fracturing crate; the traps (thorns, pollen,
 * slime, the nut boss's peanut bomb, a wisp) and the pollenator's roots. The levels: "level_zoo"
 * (every kind, ObjectiveClearAlive, then a Door), "cw_flowerboss" (PollenatorAI with its stalks
 * and roots, then a Door) and "cw_peanutboss" (NutBoss, then BossCompletedTrigger). What the
 * animations and the inspector do in the original - clip events, the bomb's fall, the stalks'
 * swing - the small components at the end do here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using RogueAdventure.Camera;
using RogueAdventure.Enemies;
using RogueAdventure.Objects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		/// <summary>
		/// These enemy prefabs are assigned only in CreateEnemyPrefabs and are read by Place in the
		/// scenes of RegisterBossLevels.
		/// </summary>
		public static GameObject TurretPrefab;
		public static GameObject CrawlerPrefab;
		public static GameObject SlimeyPrefab;
		public static GameObject PorcupinePrefab;
		public static GameObject ChargerPrefab;
		public static GameObject MayflyPrefab;
		public static GameObject TurkeyPrefab;
		public static GameObject FollowerPrefab;
		public static GameObject FlowerPrefab;
		public static GameObject CratePrefab;

		/// <summary>
		/// The shared pieces the enemies and bosses point at: the bullet is shot by the turret,
		/// porcupine, turkey, Pollenator and NutBoss, SlimePrefab is the slimey's drop,
		/// PollenPrefab is what the flower's seeds carry, and RootPrefab and PeanutBombPrefab go to
		/// the two bosses.
		/// </summary>
		public static GameObject EnemyBulletPrefab;
		public static GameObject ThornsPrefab;
		public static GameObject PollenPrefab;
		public static GameObject SlimePrefab;
		public static GameObject PeanutBombPrefab;
		public static GameObject WispPrefab;
		public static GameObject RootPrefab;

		static partial void CreateEnemyPrefabs()
		{
			// The project's layer matrix: the triggers that sense the player let the player's shots through.
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Enemy_CollisionTrigger"), LayerMask.NameToLayer("PlayerProjectile"));

			// The shared pieces are assigned before the enemy builders, which copy these fields
			// into their components when they run.
			EnemyBulletPrefab = Host.Prefab(BuildEnemyBullet);
			// Thorns stay after being entered (destroyOnEnter false); pollen and slime are told to
			// go once entered.
			ThornsPrefab = Host.Prefab(() => Trap<DamagePlayerTrigger>("Thorns", false).gameObject);
			PollenPrefab = Host.Prefab(() => Trap<DisorientPlayerTrigger>("Pollen", true).gameObject);
			SlimePrefab = Host.Prefab(() => Trap<SlowDownTrigger>("Slime", true).gameObject);
			PeanutBombPrefab = Host.Prefab(BuildPeanutBomb);
			WispPrefab = Host.Prefab(BuildWisp);
			RootPrefab = Host.Prefab(BuildRoot);

			TurretPrefab = Host.Prefab(() =>
			{
				// Static turret with 40 health: its first shot after 0.5 s, then one every 1.5 s,
				// leaving a muzzle 1 unit ahead.
				GameObject root = Enemy("Turret", EnemyMovementBehaviour.MovementType.Static, 40);
				var attack = root.AddComponent<AttackProjectile>();
				attack.attackDelay = 0.5f;
				attack.timeBetweenAttacks = 1.5f;
				attack.projectile = EnemyBulletPrefab;
				attack.projectileTrans = Muzzle(root, 1f);
				// Walls and obstacles are in the mask with the player, so a sight ray can stop on
				// a wall before it reaches the player.
				attack.raycastMask = SightMask();
				return root;
			});
			CrawlerPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Crawler", EnemyMovementBehaviour.MovementType.WallToWall, 30);
				Contact<EnemyDealDamageOnHit>(root);
				return root;
			});
			SlimeyPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Slimey", EnemyMovementBehaviour.MovementType.WallToWallEightDir, 30);
				var drop = root.AddComponent<SlimeyDropAttack>();
				drop.prefabToDrop = SlimePrefab;
				drop.randomDelayMin = 3f;
				drop.randomDelayMax = 6f;
				// ClipEvent calls AnimationEvent_SlimeyDrop halfway through the "attack" state's
				// clip; the random delay is bounded to 3 to 6 seconds.
				root.GetComponent<Animator>().AddStateBehaviour("attack", ClipEvent.Of<SlimeyDropAttack>("AnimationEvent_SlimeyDrop", 0.5f));
				return root;
			});
			PorcupinePrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Porcupine", EnemyMovementBehaviour.MovementType.WallToWallDiagonal, 40);
				Contact<PorcupineDealDamageOnHit>(root);
				// It turns its back on the player and shoots its spikes from there.
				var spikes = root.AddComponent<PorcupineSpikeAttack>();
				spikes.attackDelay = 0.5f;
				spikes.projectile = EnemyBulletPrefab;
				// A negative z puts the muzzle 1 unit behind the body, facing backwards.
				spikes.projectileTrans = Muzzle(root, -1f);
				spikes.raycastMask = SightMask();
				spikes.raycastDistance = 8f;
				return root;
			});
			ChargerPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Charger", EnemyMovementBehaviour.MovementType.WallToWallCharge, 40);
				// The charger moves at 2.5, set on the movement component that Enemy added.
				root.GetComponent<EnemyMovementBehaviour>().movementSpeed = 2.5f;
				Contact<EnemyDealDamageOnHit>(root);
				return root;
			});
			MayflyPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Mayfly", EnemyMovementBehaviour.MovementType.FreeMovement, 20);
				// The DropOnDeath that Enemy added is reused and given a 30 second kill timer.
				var drop = root.GetComponent<DropOnDeath>();
				drop.useKillerTimer = true;
				drop.killTimer = 30f;
				root.AddComponent<EnemyAreaSelfDestruct>();
				return root;
			});
			TurkeyPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Turkey", EnemyMovementBehaviour.MovementType.FreeMovement, 40);
				var spit = root.AddComponent<TurkeySpitAttack>();
				spit.collisionLayer = SightMask();
				spit.attackDistance = 7f;
				spit.attackSpeed = 2f;
				spit.projectile = EnemyBulletPrefab;
				spit.projectileTrans = Muzzle(root, 1f);
				// As with the slimey, the spit method is called at half of the "attack" clip.
				root.GetComponent<Animator>().AddStateBehaviour("attack", ClipEvent.Of<TurkeySpitAttack>("AnimationEvent_Spit", 0.5f));
				return root;
			});
			FollowerPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Follower", EnemyMovementBehaviour.MovementType.FreeMovementFollow, 30);
				var movement = root.GetComponent<EnemyMovementBehaviour>();
				movement.movementSpeed = 2.5f;
				movement.followDistance = 6f;
				Contact<EnemyDealDamageOnHit>(root);
				return root;
			});
			FlowerPrefab = Host.Prefab(() =>
			{
				GameObject root = Enemy("Flower", EnemyMovementBehaviour.MovementType.Static, 30);
				// The seed emitter sits 1 unit above the flower's base.
				var seed = Add<FlowerSeed>("Seeds", root.transform, new Vector3(0, 1, 0));
				// Seeds are thrown up and ahead and land on the floor about 2.3 units in front.
				seed.transform.localRotation = Quaternion.Euler(-45, 0, 0);
				var particles = seed.gameObject.AddComponent<ParticleSystem>();
				// Traced, if the particles leave along the emitter's forward: 4 units/s at 45°
				// gives about 2.83 up and 2.83 ahead; from 1 unit up under gravity 9.81 the seed
				// reaches the floor after about 0.82 s, 2.83 × 0.82 ≈ 2.3 units out.
				particles.startSpeed = 4f;
				particles.gravityModifier = 1f;
				seed.collisionObject = PollenPrefab;
				seed.destroyTime = 5f;
				var flower = root.AddComponent<FlowerAttack>();
				// Three seeds per attack, with a radius of 3.
				flower.radius = 3f;
				flower.seedsToEmit = 3;
				flower.flowerSeed = seed;
				return root;
			});
			CratePrefab = Host.Prefab(() =>
			{
				// The crate is built without Enemy() but still tagged "Enemy", so Program's look
				// command lists it; on World_Obstacles it also falls inside SightMask.
				GameObject root = Make("Crate");
				root.tag = "Enemy";
				root.layer = LayerMask.NameToLayer("World_Obstacles");
				// A solid unit box centred 0.5 up, so it spans the floor to height 1.
				Box(root, Vector3.one, false).center = new Vector3(0, 0.5f, 0);
				root.AddComponent<FracturedObject>();
				var crate = root.AddComponent<Fractured>();
				crate.explodeSound = Clip("crate_explode");
				crate.explodeSource = root.AddComponent<AudioSource>();
				return root;
			});
		}

		/// <summary>
		/// NameToLayer gives a layer index and 1 &lt;&lt; index sets that bit; a layer at index 8,
		/// for one, adds 1 &lt;&lt; 8 = 256, and the three bits are ORed into one mask.
		/// </summary>
		static int SightMask()
		{
			return (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("World_Walls")) | (1 << LayerMask.NameToLayer("World_Obstacles"));
		}

		// A body of radius 0.5 on the Enemy layer moved by its velocity, with health, hit effects and flash,
		// its movement and a weighted drop.
		static GameObject Enemy(string name, EnemyMovementBehaviour.MovementType type, int health)
		{
			GameObject root = Make(name);
			root.tag = "Enemy";
			root.layer = LayerMask.NameToLayer("Enemy");
			// Gravity is off, so nothing pulls the body below the height of 0 that Place gives it.
			root.AddComponent<Rigidbody>().useGravity = false;
			// A sphere, so turning round never pushes it into what it touches.
			root.AddComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
			root.AddComponent<Animator>();
			var body = Add<MeshRenderer>("Body", root.transform);
			// Each enemy gets its own material named after it.
			body.sharedMaterial = new Material { name = name + "Material" };

			var enemyHealth = root.AddComponent<EnemyHealth>();
			enemyHealth.health = health;
			enemyHealth.damageIndicator = WorldIndicatorPrefab;
			enemyHealth.damageIndicatorColor = Color.white;
			// Normal hits show white numbers, critical hits red.
			enemyHealth.damageCritIndicatorColor = Color.red;

			var effects = root.AddComponent<EnemyEffects>();
			effects.takeDamageEffect = Effect("EnemyHitEffect");
			effects.takeDamageEffectDestroyTime = 1f;
			effects.deathEffect = Effect("EnemyDeathEffect");
			effects.deathEffectDestroyTime = 2f;
			effects.characterRenderer = body;
			effects.defaultOutlineColor = Color.black;
			effects.aimedOutlineColor = Color.red;

			var flash = root.AddComponent<EnemyFlashOnHit>();
			// Two flashes 0.05 s apart.
			flash.timesToFlash = 2;
			flash.timeBetweenFlashes = 0.05f;
			flash.rendererToFlash = body;
			flash.materialToFlash = new Material { name = "EnemyFlash" };

			var movement = root.AddComponent<EnemyMovementBehaviour>();
			movement.Type = type;
			movement.stunEffect = Effect("StunEffect");
			// The stun effect appears 1.5 units above the enemy.
			movement.stunEffectOffset = new Vector3(0, 1.5f, 0);
			root.AddComponent<EnemyAnimations>();

			var drop = root.AddComponent<DropOnDeath>();
			// The weights add up to 11; if drawn in proportion, an experience orb drops 6/11 ≈ 55%
			// of the time, bullets 2/11 ≈ 18%, and health, item and unlock 1/11 ≈ 9% each.
			drop.useDropPool = true;
			drop.dropPool = new List<WeightedSpawnData>
			{
				new WeightedSpawnData { objectToSpawn = ExperienceOrbDropperPrefab, weight = 6 },
				new WeightedSpawnData { objectToSpawn = BulletDropPrefab, weight = 2 },
				new WeightedSpawnData { objectToSpawn = HealthDropPrefab, weight = 1 },
				new WeightedSpawnData { objectToSpawn = ItemDropPrefab, weight = 1 },
				new WeightedSpawnData { objectToSpawn = UnlockDropPrefab, weight = 1 }
			};
			return root;
		}

		// Contact damage: a trigger a little larger than the body, which T hears through EnemyDamageTrigger.
		static void Contact<T>(GameObject root) where T : EnemyDealDamageOnHit
		{
			var sphere = root.AddComponent<SphereCollider>();
			sphere.center = new Vector3(0, 0.5f, 0);
			// Radius 0.9 against the body's 0.5 reaches 0.4 beyond it, so contact is sensed before
			// the solid colliders meet.
			sphere.radius = 0.9f;
			sphere.isTrigger = true;
			var hit = root.AddComponent<T>();
			hit.damage = 1;
			// The EnemyDamageTrigger shares the object with the trigger sphere, so it hears that
			// sphere's events.
			hit.damageTrigger = root.AddComponent<EnemyDamageTrigger>();
		}

		// Where a shot leaves the body: ahead of it (z > 0) or behind it, facing that way.
		static Transform Muzzle(GameObject root, float z)
		{
			Transform muzzle = Make("Muzzle", root.transform, new Vector3(0, 0.6f, z)).transform;
			// LookRotation of (0,0,1) is no turn, and of (0,0,-1) a 180° turn about up, so the
			// muzzle faces away from the body on whichever side it sits.
			muzzle.localRotation = Quaternion.LookRotation(new Vector3(0, 0, z), Vector3.up);
			return muzzle;
		}

		// A solid pellet that walls stop, and a larger trigger that tells it of the player.
		static GameObject BuildEnemyBullet()
		{
			GameObject root = Make("EnemyBullet");
			root.AddComponent<Rigidbody>().useGravity = false;
			// Only this solid 0.15 sphere meets walls; the 0.3 trigger below senses the player.
			root.AddComponent<SphereCollider>().radius = 0.15f;
			var bullet = root.AddComponent<EnemyProjectile>();
			bullet.damage = 1;
			bullet.moveSpeed = 8f;
			// At 8 units/s for 3 s, a bullet covers at most 24 units, enough to cross the 35-unit
			// arena only partway.
			bullet.lifetime = 3f;
			bullet.projectileHitAudio = new[] { Clip("enemy_bullet_hit") };
			bullet.projectileDestroyedAudio = new[] { Clip("enemy_bullet_destroyed") };
			bullet.DestroyEffect = Effect("EnemyBulletDestroyEffect");
			var trigger = Add<SphereCollider>("Trigger", root.transform);
			// On Enemy_CollisionTrigger, this sphere lets the player's shots pass through it.
			trigger.gameObject.layer = LayerMask.NameToLayer("Enemy_CollisionTrigger");
			trigger.radius = 0.3f;
			trigger.isTrigger = true;
			bullet.myTrigger = trigger.gameObject.AddComponent<EnemyProjectileTrigger>();
			return root;
		}

		static T Trap<T>(string name, bool destroyOnEnter) where T : MonoBehaviour
		{
			GameObject root = Make(name);
			root.layer = LayerMask.NameToLayer("Enemy_CollisionTrigger");
			// The 1.6 × 1 × 1.6 trigger is centred 0.5 up, so it spans the floor to height 1.
			Box(root, new Vector3(1.6f, 1f, 1.6f), true).center = new Vector3(0, 0.5f, 0);
			// The three settings are passed by name through Set, chained on the component it
			// returns, and each trap's effect is looked up as its name plus "Effect".
			return root.AddComponent<T>()
				.Set("destroyOnEnter", destroyOnEnter)
				.Set("destroyEffect", Effect(name + "Effect"))
				.Set("destroyEffectLifetime", 1f);
		}

		static GameObject BuildPeanutBomb()
		{
			GameObject root = Make("PeanutBomb");
			// The explosion starts inactive under the bomb and is handed to PeanutBomb as its
			// effect.
			Transform explosion = Inactive(Make("Explosion", root.transform)).transform;
			explosion.gameObject.AddComponent<ParticleSystem>();
			var bomb = root.AddComponent<PeanutBomb>();
			bomb.damageDistance = 1.5f;
			bomb.damage = 1;
			bomb.effectDestroyTime = 1f;
			bomb.effectTransform = explosion;
			// BombFall calls DealDamage 1.5 s after the bomb appears, hitting for 1 within 1.5
			// units.
			root.AddComponent<BombFall>().fallTime = 1.5f;
			return root;
		}

		static GameObject BuildWisp()
		{
			GameObject root = Make("Wisp");
			var sphere = root.AddComponent<SphereCollider>();
			sphere.radius = 0.3f;
			sphere.isTrigger = true;
			// Left on its default layer with a 0.3 trigger, the wisp moves at 2; SpawnAfterPlayer
			// places it.
			root.AddComponent<SelfGuidedProjectile>().speed = 2f;
			return root;
		}

		static GameObject BuildRoot()
		{
			GameObject root = Make("PollenatorRoot");
			root.layer = LayerMask.NameToLayer("Enemy_CollisionTrigger");
			// The 1.2 × 2 × 1.2 trigger is centred 1 up, so it spans the floor to height 2.
			Box(root, new Vector3(1.2f, 2f, 1.2f), true).center = Vector3.up;
			var spike = root.AddComponent<PollenatorRoot>();
			spike.rootAnim = root.AddComponent<Animator>();
			spike.willEmergeEffect = Effect("RootWillEmergeEffect");
			spike.delayBeforeEmerge = 2f;
			spike.emergeEffect = Effect("RootEmergeEffect");
			spike.emergeEffectLifetime = 1f;
			// The visible root starts inactive; it emerges 2 s after the warning effect and stays
			// 3 s.
			spike.rootObj = Inactive(Add<MeshRenderer>("Root", root.transform).gameObject);
			spike.rootLifetime = 3f;
			spike.damageOnHit = 1;
			return root;
		}

		static void Wall(string name, Vector3 position, Vector3 size)
		{
			GameObject wall = Make(name, null, position);
			wall.layer = LayerMask.NameToLayer("World_Walls");
			// The box is centred on the position, so an Arena wall at y 0.5 with height 3 spans -1
			// to 2.
			Box(wall, size, false);
		}

		// The floor and walls around -18..18, the player's spawn in the south.
		static void Arena()
		{
			Floor();
			// Length 37 spans -18.5 to 18.5 and so covers the corners; with thickness 1 the inner
			// faces are at ±17.5, leaving the spawn at z -14 3.5 units inside the south wall.
			Wall("WallNorth", new Vector3(0, 0.5f, 18), new Vector3(37, 3, 1));
			Wall("WallSouth", new Vector3(0, 0.5f, -18), new Vector3(37, 3, 1));
			Wall("WallEast", new Vector3(18, 0.5f, 0), new Vector3(1, 3, 37));
			Wall("WallWest", new Vector3(-18, 0.5f, 0), new Vector3(1, 3, 37));
			Make("PlayerSpawn", null, new Vector3(0, 0, -14));
		}

		static void Place(GameObject prefab, float x, float z)
		{
			// Y is always 0 and the rotation identity; scenes give only x and z.
			Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
		}

		// The level's objective with its shuttle.
		static T LevelObjective<T>() where T : Objective
		{
			var objective = Add<T>("Objective");
			// The shuttle stands at (15, 0, -15), where ExitDoor puts the door.
			objective.shuttleAnimator = Add<Animator>("Shuttle", null, new Vector3(15, 0, -15));
			// The event is created here, because ShowWhenCompleted adds listeners to it.
			objective.OnObjectiveCompletedEvent = new UnityEvent();
			return objective;
		}

		// The way on, which shows when the objective completes.
		static GameObject ShowWhenCompleted(Objective objective, GameObject go)
		{
			// Callers pass an object made inactive, so it only appears once the objective raises
			// its event.
			objective.OnObjectiveCompletedEvent.AddListener(() => go.SetActive(true));
			return go;
		}

		static void ExitDoor(Objective objective)
		{
			GameObject go = ShowWhenCompleted(objective, Inactive(Make("Door", null, new Vector3(15, 0, -15))));
			Box(go, new Vector3(2, 2, 2), true).center = Vector3.up;
			var door = go.AddComponent<Door>();
			door.ShuttleAnimator = objective.shuttleAnimator;
			// A 2 × 2 × 2 trigger centred 1 up; the level loads 1 s after the door is entered.
			door.loadLevelDelay = 1f;
			door.enterIndicator = WorldIndicatorPrefab;
			door.enterIndicatorColor = Color.white;
		}

		// The camera rig the bosses' intros play on.
		static Animator CameraRig()
		{
			// The rig stands at (0, 20, -10), above and south of the arena's centre.
			return Add<Animator>("CameraRig", null, new Vector3(0, 20, -10));
		}

		// A boss body on the Enemy layer with its animator and renderer.
		static GameObject Boss(string name, Vector3 position, Vector3 size)
		{
			GameObject boss = Make(name, null, position);
			boss.tag = "Enemy";
			boss.layer = LayerMask.NameToLayer("Enemy");
			// Centring the box at half the height puts its bottom on the floor.
			Box(boss, size, false).center = new Vector3(0, size.y / 2, 0);
			boss.AddComponent<Animator>();
			// The mesh is the boss's first child, added before anything else is parented to it,
			// and GetChild(0) relies on this at three later points.
			Add<MeshRenderer>("Mesh", boss.transform).sharedMaterial = new Material { name = name + "Material" };
			return boss;
		}

		static partial void RegisterBossLevels()
		{
			Host.RegisterScene("level_zoo", () =>
			{
				Arena();
				// The crawler's lane along the north wall, open in the middle.
				Wall("LaneWest", new Vector3(-9.75f, 0.5f, 15), new Vector3(15.5f, 3, 1));
				Wall("LaneEast", new Vector3(9.75f, 0.5f, 15), new Vector3(15.5f, 3, 1));
				Place(CrawlerPrefab, -10, 16.5f);
				Place(TurretPrefab, -14, 0);
				Place(ChargerPrefab, 12, 4);
				Place(PorcupinePrefab, 6, -4);
				Place(SlimeyPrefab, -6, 8);
				Place(MayflyPrefab, 0, 6);
				Place(TurkeyPrefab, 12, -8);
				Place(FollowerPrefab, -10, -8);
				Place(FlowerPrefab, 8, 10);
				Place(CratePrefab, -3, -6);
				Place(ThornsPrefab, 5, -11);
				Place(PollenPrefab, -6, -12);
				// Beyond the turret as seen from the player's spawn, so the wisp meets it on its way.
				Make("WispSpawn", null, new Vector3(-16, 1, 2)).AddComponent<SpawnAfterPlayer>().prefab = WispPrefab;
				// Clearing every living enemy completes the objective and shows the door.
				ExitDoor(LevelObjective<ObjectiveClearAlive>());
			});

			Host.RegisterScene("cw_flowerboss", () =>
			{
				Arena();
				Animator rig = CameraRig();
				Transform ui = Ui<Canvas>("BossHealth", null).transform;
				// The info canvas starts hidden and is handed to the intro.
				GameObject info = Inactive(Ui<Canvas>("PollenatorInfo", null).gameObject);

				GameObject boss = Boss("Pollenator", new Vector3(0, 0, 10), new Vector3(3, 3, 2));
				var health = boss.AddComponent<PollenatorHealth>();
				health.startHealth = 200;
				health.damageIndicator = WorldIndicatorPrefab;
				health.damageIndicatorColor = Color.white;
				health.damageCritIndicatorColor = Color.red;
				health.healthSlider = Ui<Slider>("Slider", ui);
				health.textHealth = Ui<Text>("Text", ui);
				// The spout turns as the bullets leave it, so they spray all round.
				Transform spinner = Make("Spinner", boss.transform, new Vector3(0, 0.6f, 0)).transform;
				spinner.gameObject.AddComponent<LighthouseRotation>().RotationSpeed = 150f;
				var ai = boss.AddComponent<PollenatorAI>();
				ai.bulletHellBullet = EnemyBulletPrefab;
				ai.bulletInstantiateTrans = Make("Spout", spinner, new Vector3(0, 0, 2.2f)).transform;
				// 24 bullets per volley, leaving the spout 2.2 ahead of the turning spinner.
				ai.bulletHellBulletCount = 24;
				ai.rootObj = RootPrefab;
				ai.rootsToSpawn = 3;
				ai.rootSpawnHolder = Make("RootSpots").transform;
				for (int i = 0; i < 6; i++)
				{
					// Six spots at x -12.5, -7.5, -2.5, 2.5, 7.5 and 12.5, with z alternating -6
					// and -3; three roots are spawned among them.
					Make("RootSpot", ai.rootSpawnHolder, new Vector3(-12.5f + 5 * i, 0, -6 + 3 * (i % 2)));
				}
				ai.stalkLHealth = Stalk("StalkL", -4, health);
				ai.stalkRHealth = Stalk("StalkR", 4, health);
				// Child 0 is the Mesh that Boss added, since the Spinner was parented after it.
				ai.rendererToFlashOnDeath = boss.transform.GetChild(0).GetComponent<MeshRenderer>();
				ai.materialToFlashOnDeath = new Material { name = "PollenatorFlash" };
				ai.timesToFlash = 5;
				ai.timeBetweenFlashes = 0.2f;

				GameObject introZone = Make("PollenatorIntro", null, new Vector3(0, 0, -6));
				introZone.layer = LayerMask.NameToLayer("Enemy_CollisionTrigger");
				// The trigger is 36 wide and 1 deep at z -6, across the whole arena between the
				// spawn at -14 and the boss at 10, so a player walking north has to cross it.
				Box(introZone, new Vector3(36, 3, 1), true);
				var intro = introZone.AddComponent<PollenatorIntro>();
				intro.animCamera = rig;
				intro.animPollenator = boss.GetComponent<Animator>();
				intro.animPollenatorStalkL = ai.stalkLHealth.GetComponent<Animator>();
				intro.animPollenatorStalkR = ai.stalkRHealth.GetComponent<Animator>();
				intro.focusDelay = 2f;
				intro.infoCanvas = info;
				intro.pollenatorAI = ai;
				intro.stalkLAI = ai.stalkLHealth.GetComponent<PollenatorStalkAI>();
				intro.stalkRAI = ai.stalkRHealth.GetComponent<PollenatorStalkAI>();

				var objective = LevelObjective<ObjectiveKillPollenator>();
				objective.enemyBoss = health;
				ExitDoor(objective);
			});

			Host.RegisterScene("cw_peanutboss", () =>
			{
				Arena();
				Animator rig = CameraRig();
				GameObject info = Inactive(Ui<Canvas>("NutBossInfo", null).gameObject);
				Transform spots = Make("BombSpots").transform;
				for (int i = 0; i < 6; i++)
				{
					Make("BombSpot", spots, new Vector3(-12.5f + 5 * i, 0, -8 + 4 * (i % 2)));
				}

				GameObject go = Boss("NutBoss", new Vector3(0, 0, 12), new Vector3(2, 2, 2));
				var animator = go.GetComponent<Animator>();
				// At 0 the shot fires on the first update after the state's time passes 0, as
				// ClipEvent compares before <= at < now.
				animator.AddStateBehaviour("shoot", ClipEvent.Of<NutBoss>("AnimationEvent_ShootRecoil", 0f));
				animator.AddStateBehaviour("jump", ClipEvent.Of<NutBoss>("AnimationEvent_Jump", 0.5f));
				animator.AddStateBehaviour("land", ClipEvent.Of<NutBoss>("AnimationEvent_LandingHitGround", 0.5f));
				var health = go.AddComponent<EnemyBossHealth>();
				health.startHealth = 100;
				health.damageIndicator = WorldIndicatorPrefab;
				health.damageIndicatorColor = Color.white;
				health.damageCritIndicatorColor = Color.red;
				var boss = go.AddComponent<NutBoss>();
				boss.defaultBullet = EnemyBulletPrefab;
				boss.swipeAttackFirerate = 0.3f;
				boss.barrelEnd = Make("Barrel", go.transform, new Vector3(0, 1, 1.6f)).transform;
				boss.shootParticles = new[] { Add<ParticleSystem>("MuzzleFlash", boss.barrelEnd) };
				boss.bombObject = PeanutBombPrefab;
				boss.bombsToDrop = 3;
				// Each BombSpot child is copied into the array in order: x as for the root spots,
				// z alternating -8 and -4.
				boss.bombPositions = new Transform[spots.childCount];
				for (int i = 0; i < spots.childCount; i++)
				{
					boss.bombPositions[i] = spots.GetChild(i);
				}
				boss.deathParticles = Effect("NutBossDeathEffect");
				boss.deathParticlesLifetime = 2f;
				boss.startDelayBetweenFlashes = 0.3f;
				boss.delayDecreasePerFlash = 0.03f;
				boss.rendererToFlashOnDeath = go.transform.GetChild(0).GetComponent<MeshRenderer>();
				boss.materialToFlashOnDeath = new Material { name = "NutBossFlash" };
				// behindBarPos matches the boss's starting position (0, 0, 12); centerBarPos is
				// the arena's centre.
				boss.behindBarPos = new Vector3(0, 0, 12);
				boss.centerBarPos = Vector3.zero;
				var intro = go.AddComponent<BossIntro>();
				intro.cameraAnim = rig;
				intro.bossMesh = go.transform.GetChild(0).gameObject;
				intro.delayBeforeStart = 1f;
				intro.delayForFocus = 1f;
				intro.delayFromFocus = 2f;
				intro.boss = boss;
				intro.bossInfoCanvas = info;

				var objective = LevelObjective<ObjectiveKillBoss>();
				objective.enemyBoss = health;
				// The completion trigger starts hidden at the centre; a 6 × 6 trigger, then 3 s
				// until the outro.
				GameObject exit = ShowWhenCompleted(objective, Inactive(Make("BossCompleted", null, Vector3.zero)));
				exit.layer = LayerMask.NameToLayer("Enemy_CollisionTrigger");
				Box(exit, new Vector3(6, 2, 6), true).center = Vector3.up;
				exit.AddComponent<BossCompletedTrigger>().timeToEnterOutro = 3f;
			});
		}

		static PollenatorStalkHealth Stalk(string name, float x, PollenatorHealth pollenator)
		{
			GameObject stalk = Boss(name, new Vector3(x, 0, 8), new Vector3(1, 3, 1));
			var health = stalk.AddComponent<PollenatorStalkHealth>();
			// Each stalk has 60 health; its death takes 30 from the Pollenator, so both stalks
			// take 60 of its 200.
			health.startHealth = 60;
			health.damageIndicator = WorldIndicatorPrefab;
			health.damageIndicatorColor = Color.white;
			health.damageCritIndicatorColor = Color.red;
			health.pollenatorHealth = pollenator;
			var ai = stalk.AddComponent<PollenatorStalkAI>();
			ai.pollenatorHealth = pollenator;
			ai.damageToPollenatorOnDeath = 30;
			GameObject swing = Make("Swing", stalk.transform);
			swing.layer = LayerMask.NameToLayer("Enemy_CollisionTrigger");
			// The swing box is centred 2.5 behind the stalk in local z and spans -4.5 to -0.5;
			// with the stalk at z 8 and no turn, that is world z 3.5 to 7.5, toward the player's
			// side.
			Box(swing, new Vector3(3, 2, 4), true).center = new Vector3(0, 1, -2.5f);
			swing.AddComponent<StalkSwing>().stalk = ai;
			return health;
		}
	}

	// An event of an animation clip: when the state that the trigger starts reaches the point "at"
	// of its clip (0 start, 1 end), the method of the animator's object's script is called.
	public class ClipEvent : StateMachineBehaviour
	{
		public Type script;
		public string method;
		public float at;

		public static ClipEvent Of<T>(string method, float at) where T : MonoBehaviour
		{
			return new ClipEvent { script = typeof(T), method = method, at = at };
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Entering runs the same check, so an event at 0 can fire on the state's first frame.
			OnStateUpdate(animator, stateInfo, layerIndex);
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// This estimates the state's normalized time one frame earlier; if ClipLength is 1,
			// deltaTime 0.1, speed 1 and normalizedTime 0.55, before is 0.45, so at 0.5 fires now,
			// and on the next frame (0.65, before 0.55) it does not.
			float before = stateInfo.normalizedTime - Time.deltaTime * animator.speed / Animator.ClipLength;
			if (before <= at && stateInfo.normalizedTime > at)
			{
				// The method must be a parameterless instance method of script, public or not, and
				// script must be a component on the animator's object.
				script.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(animator.GetComponent(script), null);
			}
		}
	}

	// Places its prefab when the player spawns, since the wisp looks for the player as it starts.
	public class SpawnAfterPlayer : MonoBehaviour
	{
		public GameObject prefab;

		void OnEnable()
		{
			// Subscribing on enable and leaving on disable stops a disabled or destroyed spawner
			// from still answering the event.
			GameEvents.OnPlayerSpawned += Spawn;
		}

		void OnDisable()
		{
			GameEvents.OnPlayerSpawned -= Spawn;
		}

		void Spawn()
		{
			// A prefab is placed at the spawner's own position each time the event fires.
			Instantiate(prefab, transform.position, Quaternion.identity);
		}
	}

	// The peanut bomb's fall: its animation's event deals the damage when it lands.
	public class BombFall : MonoBehaviour
	{
		public float fallTime;

		void Start()
		{
			// Invoke finds Land by its name, so the method's name and this string must stay the
			// same.
			Invoke("Land", fallTime);
		}

		void Land()
		{
			// BuildPeanutBomb adds PeanutBomb to the same object as this component.
			GetComponent<PeanutBomb>().DealDamage();
		}
	}

	// The stalk's swinging collider, whose trigger the inspector hands on to StalkHitPlayer while
	// the player is in it.
	public class StalkSwing : MonoBehaviour
	{
		public PollenatorStalkAI stalk;
		/// <summary>
		/// Only one player collider is remembered, and only a matching exit clears it.
		/// </summary>
		Collider m_Player;

		void OnTriggerEnter(Collider col)
		{
			if (col.tag == "Player")
			{
				m_Player = col;
			}
		}

		void OnTriggerExit(Collider col)
		{
			if (col == m_Player)
			{
				m_Player = null;
			}
		}

		void Update()
		{
			if (m_Player != null)
			{
				// The hit is called on every frame while the player stays inside, not just once on
				// entry.
				stalk.StalkHitPlayer(m_Player);
			}
		}
	}
}
