/*
 * The player's prefabs: the player as GameMaster.SpawnPlayer instantiates it (controller, the
 * player components, the three temporary items and every card component), the three character
 * models with their base stats, the player's projectile, the audio source that one-shot sounds
 * are played from, the world-space indicator, and the drops and placeholders the cards drop
 * (item, unlock, health, bullet and vaccine drops, orb droppers, the laxative bomb, the lure).
 * Art is a blank placeholder: plain renderers with named materials and clips with a length.
 */
using System.Collections.Generic;
using NORTEZA.Helpers;
using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using RogueAdventure.Objects;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		/// <summary>
		/// These prefab fields are static and stay null until CreatePlayerPrefabs assigns them; the
		/// init scene reads the player and the three characters.
		/// </summary>
		public static GameObject PlayerPrefab;
		public static GameObject Bob;
		public static GameObject Spoopy;
		public static GameObject Billy;
		public static GameObject ProjectilePrefab;
		public static GameObject AudioSourcePrefab;

		// A floating text (UIWorldSpaceIndicator): "RELOADING", "READY!", the temporary items' texts.
		public static GameObject WorldIndicatorPrefab;

		// UI icons that fly from a pickup to the HUD before the vaccine or capacity is added.
		public static GameObject ExperienceUIEffectPrefab;
		public static GameObject BulletUIEffectPrefab;

		/// <summary>
		/// These pickups are built on the "Pickup" layer by Pickup. The health drop is the
		/// exception: a bare HealthDrop with no Rigidbody or collider.
		/// </summary>
		public static GameObject ItemDropPrefab;
		public static GameObject UnlockDropPrefab;
		public static GameObject ExperienceOrbPrefab;
		public static GameObject BulletDropPrefab;
		public static GameObject HealthDropPrefab;

		// What the cards and the projectile drop.
		public static GameObject ExperienceOrbDropperPrefab;
		/// <summary>
		/// The vaccine drop is an orb dropper with bounds 50 and 51, against 1 and 4 for the plain
		/// dropper above.
		/// </summary>
		public static GameObject VaccineDropPrefab;
		public static GameObject DefecationObjectPrefab;
		public static GameObject LurePrefab;

		// The card types that show an item on the character once activated (all in the catalogue).
		public static readonly Card.CardType[] ItemVisualCards =
		{
			Card.CardType.LeatherHelmet, Card.CardType.FaceMask, Card.CardType.NewSneakers, Card.CardType.Backpack,
			Card.CardType.RubberDuck, Card.CardType.Binoculars, Card.CardType.Hamburger, Card.CardType.Vaseline
		};

		/// <summary>
		/// Builders read these static fields when they run, so each prefab is assigned above the
		/// builders that read it: the indicator and UI effects first, the orb before both droppers,
		/// the lure before the projectile, and the projectile, drops and indicator before the
		/// player.
		/// </summary>
		static void CreatePlayerPrefabs()
		{
			// The player's shots pass through each other and the player (the layer collision matrix).
			int projectiles = LayerMask.NameToLayer("PlayerProjectile");
			Physics.IgnoreLayerCollision(projectiles, projectiles);
			// NameToLayer gives -1 for a layer name the project does not define, so all four layer
			// names must exist.
			Physics.IgnoreLayerCollision(projectiles, LayerMask.NameToLayer("Player"));
			// Drops land on the ground but neither stop the player nor the shots.
			int pickups = LayerMask.NameToLayer("Pickup");
			Physics.IgnoreLayerCollision(pickups, LayerMask.NameToLayer("Player"));
			Physics.IgnoreLayerCollision(pickups, projectiles);

			AudioSourcePrefab = Host.Prefab(() => Add<AudioSource>("AudioSource").gameObject);
			WorldIndicatorPrefab = Host.Prefab(BuildWorldIndicator);
			ExperienceUIEffectPrefab = Host.Prefab(() => UiEffect("ExperienceUIEffect"));
			BulletUIEffectPrefab = Host.Prefab(() => UiEffect("BulletUIEffect"));

			ExperienceOrbPrefab = Host.Prefab(BuildExperienceOrb);
			BulletDropPrefab = Host.Prefab(BuildBulletDrop);
			HealthDropPrefab = Host.Prefab(() => Add<HealthDrop>("HealthDrop").gameObject);
			ItemDropPrefab = Host.Prefab(() => InteractiveDrop<ItemDrop>("ItemDrop"));
			UnlockDropPrefab = Host.Prefab(() => InteractiveDrop<UnlockDrop>("UnlockDrop"));
			ExperienceOrbDropperPrefab = Host.Prefab(() => OrbDropper("ExperienceOrbDropper", 1, 4));
			VaccineDropPrefab = Host.Prefab(() => OrbDropper("VaccineDrop", 50, 51));
			DefecationObjectPrefab = Host.Prefab(BuildDefecationObject);
			LurePrefab = Host.Prefab(() => Add<Lure>("Lure").gameObject);

			ProjectilePrefab = Host.Prefab(BuildProjectile);

			// The characters trade speed for toughness: Billy moves at 5.5 with 4 health and 6
			// capacity, Bob at 6 with 3 and 4, and Spoopy at 7 with 2 and 3 but twice the crit
			// chance, 0.1 against 0.05.
			Bob = Host.Prefab(() => Character("Bob", new Stats { MoveSpeed = 6f, Recharge = 1f, AttackSpeed = 0.25f, Health = 3, Capacity = 4, Range = 8, DamageMin = 8, DamageMax = 12, Crit = 0.05 }));
			Billy = Host.Prefab(() => Character("Billy", new Stats { MoveSpeed = 5.5f, Recharge = 0.8f, AttackSpeed = 0.3f, Health = 4, Capacity = 6, Range = 7, DamageMin = 10, DamageMax = 14, Crit = 0.05 }));
			Spoopy = Host.Prefab(() => Character("Spoopy", new Stats { MoveSpeed = 7f, Recharge = 1.2f, AttackSpeed = 0.2f, Health = 2, Capacity = 3, Range = 9, DamageMin = 6, DamageMax = 10, Crit = 0.1 }));

			// The player is built last because BuildPlayer and AddCards read the projectile,
			// indicator, UI effect and drop prefabs above.
			PlayerPrefab = Host.Prefab(BuildPlayer);
		}

		/// <summary>
		/// A placeholder clip that holds only a name and a length, 0.3 seconds unless another
		/// length is given.
		/// </summary>
		static AudioClip Clip(string name, float length = 0.3f)
		{
			return new AudioClip { name = name, length = length };
		}

		/// <summary>
		/// Each call registers its own prefab, which holds only a ParticleSystem with the given
		/// name.
		/// </summary>
		static GameObject Effect(string name)
		{
			return Host.Prefab(() => Add<ParticleSystem>(name).gameObject);
		}

		static GameObject BuildPlayer()
		{
			GameObject root = Make("Player");
			// The tag and the "Player" layer tie into the collision matrix above, so shots and
			// pickups ignore this object.
			root.tag = "Player";
			root.layer = LayerMask.NameToLayer("Player");
			Transform t = root.transform;

			var controller = root.AddComponent<CharacterController>();
			// With center 1 and height 2, the capsule spans y 0 to 2 above the root, so the root
			// sits at the feet; radius 0.5 makes it one unit wide.
			controller.center = new Vector3(0, 1, 0);
			controller.height = 2f;
			controller.radius = 0.5f;

			Transform characterTrans = Make("CharacterTrans", t).transform;
			// The rotator hangs from the root, not from CharacterTrans, so the aim turns apart
			// from the body; the muzzle sits 1.1 units ahead of it, so shots start 1.1 forward at
			// height 0.62.
			Transform holder = Make("CharacterHolder", characterTrans, new Vector3(0, 0.42f, 0)).transform;
			Transform rotator = Make("ProjectileRotator", t, new Vector3(0, 0.62f, 0)).transform;
			Transform muzzle = Make("ProjectileTrans", rotator, new Vector3(0, 0, 1.1f)).transform;
			// Reload sounds get their own AudioSource, apart from the root one that attack and
			// damage sounds share.
			var reloadAudio = Add<AudioSource>("ReloadAudio", t);

			var character = root.AddComponent<PlayerCharacter>();
			character.CharacterHolder = holder;

			var attack = root.AddComponent<PlayerAttack>();
			attack.baseProjectile = ProjectilePrefab;
			attack.projectileTrans = new[] { muzzle };
			attack.characterComponent = character;
			attack.reloadIndicator = WorldIndicatorPrefab;
			attack.reloadIndicatorColor = new Color(1f, 0.8f, 0.2f);
			attack.reloadStartAudio = Clip("reload_start");
			attack.reloadCompleteAudio = Clip("reload_complete");
			// The out-of-ammo clip is 0.1 seconds long, against the 0.3 default.
			attack.outOfAmmoAudio = Clip("out_of_ammo", 0.1f);
			attack.reloadAudioSource = reloadAudio;

			root.AddComponent<PlayerActions>().interactDistance = 1f;

			var audio = root.AddComponent<AudioSource>();

			var effects = root.AddComponent<PlayerEffects>();
			effects.AttackTransform = rotator;
			effects.AttackEffect = Effect("AttackEffect");
			effects.AttackAudio = new[] { Clip("attack_01", 0.2f), Clip("attack_02", 0.2f) };
			effects.AttackAudioSource = audio;
			effects.TakeDamageTransform = characterTrans;
			effects.TakeDamageEffect = Effect("TakeDamageEffect");
			effects.TakeDamageAudio = new[] { Clip("take_damage_01"), Clip("take_damage_02") };
			effects.TakeDamageAudioSource = audio;
			effects.deathEffect = Effect("DeathEffect");
			// The flash material wraps a named placeholder texture, and the flash repeats 3 times,
			// 0.1 seconds apart.
			effects.materialToFlash = new Material { name = "PlayerFlash", mainTexture = new Texture { name = "PlayerTexture" } };
			effects.timeBetweenFlashes = 0.1f;
			effects.timesToFlash = 3;

			// Three temporary items come from TempItem, each lasting 5 seconds, with the world
			// indicator showing its on and off text.
			root.AddComponent<PlayerTemporaryItems>().temporaryItems = new[]
			{
				TempItem(TemporaryItem.E_TemporaryItems.Disoriented, "DISORIENTED!", "ORIENTED"),
				TempItem(TemporaryItem.E_TemporaryItems.Snooze, "SNOOZE!", "AWAKE"),
				TempItem(TemporaryItem.E_TemporaryItems.Powerless, "POWERLESS!", "POWERED")
			};

			var aim = root.AddComponent<PlayerAim>();
			aim.thickness = 0.05f;
			aim.lineMaterial = new Material { name = "AimLine" };
			// One bit per layer is OR'ed in, so only the Enemy, World_Walls and World_Obstacles
			// layers are in the mask. An undefined name gives -1, and 1 << -1 in C# equals 1 <<
			// 31.
			aim.lineMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("World_Walls")) | (1 << LayerMask.NameToLayer("World_Obstacles"));

			root.AddComponent<PlayerAnimations>().character = character;

			AddCards(root);

			// Friction takes acceleration * friction * dt off each frame and acceleration adds up to
			// acceleration * speed * dt, so the script's defaults (10, 6) never get a speed of 6 going:
			// these reach about 5.6 in a few frames and stop in about half a second.
			var movement = root.AddComponent<PlayerMovement>();
			movement.acceleration = 12f;
			movement.deceleration = 15f;
			movement.friction = 1f;
			// CharacterTrans is shared with the damage effect above, and the rotator with the
			// attack effect.
			movement.characterTrans = characterTrans;
			movement.projectileTransRotator = rotator;
			movement.characterTransForwardLerpSpeed = 15f;

			var health = root.AddComponent<PlayerHealth>();
			health.GainHealthAudio = Clip("gain_health");
			health.GainHealthEffect = Effect("GainHealthEffect");
			health.colorInvulnerable = Color.red;
			health.colorDefault = Color.black;
			return root;
		}

		// Every card component, with the prefabs each card drops.
		static void AddCards(GameObject root)
		{
			root.AddComponent<PlayerCard_Antibiotics>();
			root.AddComponent<PlayerCard_Antidepressant>();
			root.AddComponent<PlayerCard_Apple>();
			root.AddComponent<PlayerCard_Backpack>();
			root.AddComponent<PlayerCard_Binoculars>();
			root.AddComponent<PlayerCard_BlackDuck>();
			root.AddComponent<PlayerCard_Blanket>();
			root.AddComponent<PlayerCard_Blunderbuss>();
			root.AddComponent<PlayerCard_BottleRockets>();
			root.AddComponent<PlayerCard_CaffeineOverdose>();
			root.AddComponent<PlayerCard_Candybar>();
			root.AddComponent<PlayerCard_Clip>();
			root.AddComponent<PlayerCard_DeterminedChili>();
			root.AddComponent<PlayerCard_Diary>();
			root.AddComponent<PlayerCard_EnergyDrink>();
			root.AddComponent<PlayerCard_EpicLiquid>();
			root.AddComponent<PlayerCard_ExperimentalPill>();
			root.AddComponent<PlayerCard_ExplosiveRage>();
			root.AddComponent<PlayerCard_FaceMask>();
			// FruitBasket gets the plain orb dropper, which in turn holds ExperienceOrbPrefab.
			root.AddComponent<PlayerCard_FruitBasket>().experienceOrbDropper = ExperienceOrbDropperPrefab;
			root.AddComponent<PlayerCard_Greed>();
			root.AddComponent<PlayerCard_Grudge>();
			root.AddComponent<PlayerCard_Hamburger>();
			root.AddComponent<PlayerCard_HappyTimes>();
			root.AddComponent<PlayerCard_Hydrocortisone>();
			var laxative = root.AddComponent<PlayerCard_Laxative>();
			laxative.defecationObject = DefecationObjectPrefab;
			laxative.minTime = 10;
			laxative.maxTime = 30;
			root.AddComponent<PlayerCard_LeatherHelmet>().experienceUIEffect = ExperienceUIEffectPrefab;
			root.AddComponent<PlayerCard_Lobotomy>();
			root.AddComponent<PlayerCard_LoveLetter>();
			root.AddComponent<PlayerCard_Machinery>();
			root.AddComponent<PlayerCard_Morphine>();
			root.AddComponent<PlayerCard_NewSneakers>();
			root.AddComponent<PlayerCard_Overdose>();
			root.AddComponent<PlayerCard_Pill>();
			root.AddComponent<PlayerCard_PocketHoleOfWonders>().itemDrop = ItemDropPrefab;
			// Present holds two drops: the 50–51 vaccine dropper and the item drop that
			// PocketHoleOfWonders also uses.
			var present = root.AddComponent<PlayerCard_Present>();
			present.vaccineDrop = VaccineDropPrefab;
			present.itemDrop = ItemDropPrefab;
			root.AddComponent<PlayerCard_Reverse>();
			var rocksolid = root.AddComponent<PlayerCard_Rocksolid>();
			// The Rocksolid effect is an empty named object, registered as a new prefab each time
			// the player is built.
			rocksolid.rocksolidEffect = Host.Prefab(() => Make("RocksolidEffect"));
			rocksolid.rocksolidAudio = Clip("rocksolid");
			rocksolid.paralysedTime = 1f;
			root.AddComponent<PlayerCard_Rubberduck>();
			// ScatterShot spreads at 45 degrees and SideEffect at 90.
			root.AddComponent<PlayerCard_ScatterShot>().angleToShootProjectiles = 45f;
			root.AddComponent<PlayerCard_SecretRecipe>();
			root.AddComponent<PlayerCard_SideEffect>().angleToShootProjectiles = 90f;
			root.AddComponent<PlayerCard_SlugOfFury>();
			root.AddComponent<PlayerCard_Sticker>();
			root.AddComponent<PlayerCard_Surgery>();
			root.AddComponent<PlayerCard_SweetPoison>();
			root.AddComponent<PlayerCard_ToyHammer>();
			root.AddComponent<PlayerCard_ToySoldier>();
			root.AddComponent<PlayerCard_Treasure>();
			root.AddComponent<PlayerCard_ValueSizeCanister>();
			root.AddComponent<PlayerCard_Vaseline>();
			root.AddComponent<PlayerCard_Vitamins>();
			root.AddComponent<PlayerCard_Water>();
			root.AddComponent<PlayerCard_Willpower>();
			// The Lure card takes no prefab; LurePrefab goes to the projectile instead.
			root.AddComponent<PlayerCard_Lure>();
		}

		/// <summary>
		/// Builds one temporary item named after its enum value, for example "Snooze", lasting 5
		/// seconds, with red text when it starts and white when it ends. It reads
		/// WorldIndicatorPrefab when called, so that prefab must exist first.
		/// </summary>
		static TemporaryItem TempItem(TemporaryItem.E_TemporaryItems type, string on, string off)
		{
			return new TemporaryItem
			{
				name = type.ToString(),
				type = type,
				duration = 5f,
				effectIndicatorActivatedText = on,
				effectIndicatorActivatedColor = Color.red,
				effectIndicatorDeactivatedText = off,
				effectIndicatorDeactivatedColor = Color.white,
				effectIndicator = WorldIndicatorPrefab
			};
		}

		/// <summary>
		/// Per-character numbers, passed by value into Character, which copies them onto
		/// PlayerBaseStats by field name.
		/// </summary>
		struct Stats
		{
			public float MoveSpeed;
			public float Recharge;
			public float AttackSpeed;
			public int Health;
			public int Capacity;
			public int Range;
			public int DamageMin;
			public int DamageMax;
			public double Crit;
		}

		// A character model: base stats, animator, renderers, the weapon holder and item slots.
		static GameObject Character(string name, Stats stats)
		{
			GameObject root = Make(name);
			Transform t = root.transform;

			// Fields are named by string, so the compiler cannot check them against
			// PlayerBaseStats; the invulnerability time of 1 and the start vaccine of 0 are the
			// same for every character.
			root.AddComponent<PlayerBaseStats>()
				.Set("m_MovementSpeed", stats.MoveSpeed)
				.Set("m_RechargeTime", stats.Recharge)
				.Set("m_AttackSpeed", stats.AttackSpeed)
				.Set("m_StartHealth", stats.Health)
				.Set("m_PowerCapacity", stats.Capacity)
				.Set("m_TakeDamageInvulnerabilityTime", 1f)
				.Set("m_ProjectileRange", stats.Range)
				.Set("m_ProjectileDamageMin", stats.DamageMin)
				.Set("m_ProjectileDamageMax", stats.DamageMax)
				.Set("m_CritChance", stats.Crit)
				.Set("m_StartVaccine", 0);

			var animator = root.AddComponent<Animator>();
			// The EnterShuttle behaviour, with move speed 2, is added under the state name
			// "enter".
			animator.AddStateBehaviour("enter", new AnimBehaviour_EnterShuttle { name = "EnterShuttle", moveSpeed = 2f });

			var body = Add<MeshRenderer>("Body", t);
			body.sharedMaterial = new Material { name = name + "Material" };
			// Only the body is listed as a character renderer; the inhaler and item-slot renderers
			// are not.
			root.AddComponent<PlayerCharacterRenderer>().myCharacterRenderers = new Renderer[] { body };

			// The weapon holder sits 0.3 right, 0.5 up and 0.3 forward of the character root.
			Transform weapon = Make("WeaponHolder", t, new Vector3(0.3f, 0.5f, 0.3f)).transform;
			Add<MeshRenderer>("Inhaler", weapon).sharedMaterial = new Material { name = "InhalerMaterial" };
			root.AddComponent<PlayerCharacterWeapon>().weaponHolder = weapon;

			Transform slots = Make("ItemSlots", t).transform;
			var visuals = new List<PlayerCharacterItemVisuals.VisualsData>();
			// One inactive slot per entry in ItemVisualCards, eight in all, each named from its
			// card type, for example "Item_Backpack" with "BackpackMaterial".
			foreach (Card.CardType type in ItemVisualCards)
			{
				GameObject slot = Inactive(Make("Item_" + type, slots));
				slot.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = type + "Material" };
				visuals.Add(new PlayerCharacterItemVisuals.VisualsData { itemSlot = slot.transform, type = type });
			}
			root.AddComponent<PlayerCharacterItemVisuals>().playerVisuals = visuals;
			return root;
		}

		static GameObject BuildProjectile()
		{
			GameObject root = Make("PlayerProjectile");
			// On the "PlayerProjectile" layer the shot ignores other shots, the player and
			// pickups, following the matrix set in CreatePlayerPrefabs.
			root.layer = LayerMask.NameToLayer("PlayerProjectile");
			root.AddComponent<Rigidbody>().useGravity = false;
			var sphere = root.AddComponent<SphereCollider>();
			sphere.radius = 0.25f;
			// The shot is a trigger with a gravity-free Rigidbody, so hits arrive as trigger
			// events and the shot does not fall.
			sphere.isTrigger = true;
			var projectile = root.AddComponent<PlayerProjectile>();
			projectile.moveSpeed = 15f;
			projectile.projectileHitAudio = new[] { Clip("projectile_hit") };
			projectile.projectileDestroyedAudio = new[] { Clip("projectile_destroyed") };
			projectile.projectileHitCritAuduio = new[] { Clip("projectile_hit_crit") };
			projectile.projectileDestroyedCritAudio = new[] { Clip("projectile_destroyed_crit") };
			projectile.DestroyEffect = Effect("ProjectileDestroyEffect");
			projectile.lureObject = LurePrefab;
			return root;
		}

		static GameObject BuildWorldIndicator()
		{
			GameObject root = Make("WorldSpaceIndicator");
			root.AddComponent<Rigidbody>();
			var indicator = root.AddComponent<UIWorldSpaceIndicator>();
			indicator.forceMin = 2f;
			indicator.forceMax = 3f;
			indicator.yRandomMin = 1f;
			indicator.yRandomMax = 2f;
			indicator.randomRange = 0.5f;
			indicator.lifeTime = 1f;
			// The indicator's text lives on its own Canvas under the indicator.
			Transform canvas = Ui<Canvas>("Canvas", root.transform).transform;
			indicator.textIndicator = Ui<Text>("Text", canvas);
			return root;
		}

		static GameObject UiEffect(string name)
		{
			var image = Ui<Image>(name, null);
			image.sprite = new Sprite { name = name };
			return image.gameObject;
		}

		// A pickup that pops out of where it is dropped and lands: a Rigidbody with a solid sphere.
		static GameObject Pickup(string name, float radius)
		{
			GameObject root = Make(name);
			// The Pickup layer is the one that the matrix in CreatePlayerPrefabs sets to ignore
			// the player and the shots.
			root.layer = LayerMask.NameToLayer("Pickup");
			root.AddComponent<Rigidbody>();
			root.AddComponent<SphereCollider>().radius = radius;
			return root;
		}

		static GameObject BuildExperienceOrb()
		{
			// The orb is the smallest pickup, at radius 0.15, against 0.2 for the bullet drop and
			// 0.3 for the item and unlock drops.
			GameObject root = Pickup("ExperienceOrb", 0.15f);
			var orb = root.AddComponent<ExperienceOrb>();
			orb.collectedEffect = Effect("OrbCollectedEffect");
			orb.collectedSilentEffect = Effect("OrbCollectedSilentEffect");
			orb.collectedEffectDestroyTime = 1f;
			// Orbs and bullet drops wait 0.5 seconds before they can be collected; the orb's
			// experience bounds are both 1.
			orb.timeBeforeCollectable = 0.5f;
			orb.minExperience = 1;
			orb.maxExperience = 1;
			orb.forceMin = 2f;
			orb.forceMax = 4f;
			orb.randomRange = 1f;
			orb.experienceUIEffect = ExperienceUIEffectPrefab;
			return root;
		}

		static GameObject BuildBulletDrop()
		{
			GameObject root = Pickup("BulletDrop", 0.2f);
			var drop = root.AddComponent<BulletDrop>();
			drop.collectedEffect = Effect("BulletCollectedEffect");
			drop.collectedSilentEffect = Effect("BulletCollectedSilentEffect");
			drop.collectedEffectDestroyTime = 1f;
			drop.timeBeforeCollectable = 0.5f;
			drop.forceMin = 2f;
			drop.forceMax = 4f;
			drop.randomRange = 1f;
			drop.bulletUIEffect = BulletUIEffectPrefab;
			return root;
		}

		// ItemDrop or UnlockDrop: a pickup with the interaction panel that names its card.
		static GameObject InteractiveDrop<T>(string name) where T : InteractiveObject
		{
			// The distance is set through InteractiveObject, which T must derive from, so one
			// builder serves both ItemDrop and UnlockDrop.
			GameObject root = Pickup(name, 0.3f);
			var drop = root.AddComponent<T>();
			drop.interactionDistance = 2.5f;
			Transform canvas = Ui<Canvas>("Canvas", root.transform).transform;
			var panel = Ui<UIInteractionPanelItemDrop>("InteractionPanel", canvas);
			panel.gameObject.AddComponent<Animator>();
			Transform p = panel.transform;
			panel.textTitle = Ui<Text>("Title", p);
			panel.textItemName = Ui<Text>("ItemName", p);
			panel.textBottomInfo = Ui<Text>("BottomInfo", p);
			panel.imageIcon = Ui<Image>("Icon", p);
			// The panel is assigned by field name through Set, not by a direct field assignment.
			drop.Set("uiInteractionPanel", panel);
			return root;
		}

		/// <summary>
		/// Reads ExperienceOrbPrefab when it runs, so the orb prefab must already be built.
		/// </summary>
		static GameObject OrbDropper(string name, int min, int max)
		{
			var dropper = Add<DropExperienceOrbs>(name);
			dropper.experienceOrb = ExperienceOrbPrefab;
			dropper.minOrbs = min;
			dropper.maxOrbs = max;
			return dropper.gameObject;
		}

		static GameObject BuildDefecationObject()
		{
			GameObject root = Make("DefecationObject");
			// The bomb is a trigger sphere of radius 1, with no Rigidbody and no layer set, and
			// damage bounds of 5 and 11.
			var sphere = root.AddComponent<SphereCollider>();
			sphere.radius = 1f;
			sphere.isTrigger = true;
			var bomb = root.AddComponent<LaxativeBomb>();
			bomb.destroyOnEnter = true;
			bomb.destroyEffect = Effect("DefecationExplosion");
			bomb.destroyEffectLifetime = 1f;
			bomb.minDamage = 5;
			bomb.maxDamage = 11;
			return root;
		}
	}
}
