/*
 * A run: the yard's shuttle and jukebox, the store, three small walled levels (waves, clear all
 * alive, clear the area) with their plain enemies, the stats screen, the death scene, the outro
 * and the outro at home. In the original the shuttle's landing animation opens its door once the
 * objective is complete (here the objective's completed event does it) and the stats screen's
 * intro animation calls its animation event (StatsIntroAnimation plays that part).
 */
using System.Collections;
using System.Collections.Generic;
using NORTEZA;
using RogueAdventure.Enemies;
using RogueAdventure.Objects;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		static GameObject s_WalkerPrefab;
		static GameObject s_SproutPrefab;
		static GameObject s_TreasureCratePrefab;
		static GameObject s_SpawnCircle;
		static GameObject s_StatsUnlockPrefab;
		static GameObject s_StatsItemPrefab;

		static partial void RegisterRun()
		{
			s_WalkerPrefab = Host.Prefab(() => RunEnemy("Walker", EnemyMovementBehaviour.MovementType.WallToWall, 10));
			s_SproutPrefab = Host.Prefab(() => RunEnemy("Sprout", EnemyMovementBehaviour.MovementType.Static, 20));
			s_TreasureCratePrefab = Host.Prefab(BuildTreasureCrate);
			s_SpawnCircle = Effect("SpawnCircle");
			s_StatsUnlockPrefab = Host.Prefab(BuildStatsUnlock);
			s_StatsItemPrefab = Host.Prefab(() => Ui<Image>("StatsItem", null).gameObject);

			Host.RegisterScene("store", BuildStore);

			Host.RegisterScene("level_waves", () =>
			{
				RunArena();
				var objective = RunObjective<ObjectiveClearWaves>();
				objective.spawnCircleEffect = s_SpawnCircle;
				objective.waveSpawnDelay = 1f;
				objective.waves = new List<ObjectiveClearWaves.WaveData>
				{
					RunWave("Wave1", new Vector3(-3, 0.5f, 0), new Vector3(3, 0.5f, 0)),
					RunWave("Wave2", new Vector3(0, 0.5f, -3), new Vector3(0, 0.5f, 3))
				};
			});

			Host.RegisterScene("level_alive", () =>
			{
				RunArena();
				RunObjective<ObjectiveClearAlive>();
				Object.Instantiate(s_WalkerPrefab, new Vector3(0, 0.5f, -4), Quaternion.identity);
				RunSprouts();
			});

			Host.RegisterScene("level_area", () =>
			{
				RunArena();
				RunShuttle(new Vector3(0, 1, 5));
				RunSprouts();
				Add<ObjectiveClearArea>("Objective");
			});

			Host.RegisterScene("stats", BuildStats);
			Host.RegisterScene("deathscene", RunStatsTimer);
			Host.RegisterScene("home_inside_outro", () =>
			{
				var timer = Add<ChangeLevelTimer>("ChangeLevelTimer");
				timer.sceneName = "outro";
				timer.loadTime = 3f;
			});

			Host.RegisterScene("outro", () =>
			{
				var outro = Ui<Outro>("Outro", null);
				outro.buttonViewOnGreenlight = Ui<Button>("ViewOnGreenlight", outro.transform);
				outro.buttonContinue = Ui<Button>("OutroContinue", outro.transform);
			});
		}

		// The yard's shuttle starts the run; the jukebox offers the daily unlock.
		static partial void BuildYard()
		{
			RunShuttle(new Vector3(-10, 1, 0));
			var jukeBox = Add<JukeBox>("JukeBox", null, new Vector3(0, 1, 8));
			jukeBox.anim = jukeBox.gameObject.AddComponent<Animator>();
			var collect = Ui<Button>("JukeBoxCollect", jukeBox.transform);
			collect.onClick.AddListener(jukeBox.Collect);
			jukeBox.panel = collect.gameObject;
		}

		// A shuttle whose door boards the player who stands in it for two seconds.
		static GameObject RunShuttle(Vector3 position)
		{
			GameObject shuttle = Make("Shuttle", null, position);
			Box(shuttle, new Vector3(4, 2, 4), true);
			var door = shuttle.AddComponent<Door>();
			door.ShuttleAnimator = shuttle.AddComponent<Animator>();
			door.enterShuttleDelay = 1f;
			door.loadLevelDelay = 1f;
			door.enterIndicator = WorldIndicatorPrefab;
			door.enterIndicatorColor = Color.cyan;
			return shuttle;
		}

		// A walled square (walls on "World_Walls", which the walkers turn at) with the player's
		// spawn in its middle.
		static void RunArena()
		{
			Floor();
			Make("PlayerSpawn");
			int layer = LayerMask.NameToLayer("World_Walls");
			foreach (Vector3 side in new[] { Vector3.forward, Vector3.back, Vector3.left, Vector3.right })
			{
				GameObject wall = Make("Wall", null, side * 8 + Vector3.up);
				wall.layer = layer;
				Box(wall, side.x == 0 ? new Vector3(16, 2, 1) : new Vector3(1, 2, 16), false);
			}
		}

		// The level's objective, with the shuttle that lands when it is complete.
		static T RunObjective<T>() where T : Objective
		{
			GameObject shuttle = Inactive(RunShuttle(new Vector3(0, 1, 5)));
			var objective = Add<T>("Objective");
			objective.shuttleAnimator = shuttle.GetComponent<Animator>();
			objective.OnObjectiveCompletedEvent = new UnityEvent();
			objective.OnObjectiveCompletedEvent.AddListener(() => shuttle.SetActive(true));
			return objective;
		}

		static ObjectiveClearWaves.WaveData RunWave(string name, params Vector3[] points)
		{
			Transform parent = Make(name).transform;
			foreach (Vector3 point in points)
			{
				var spawn = Add<EnemySpawnPoint>("SpawnPoint", parent, point);
				spawn.spawnables = new List<WeightedSpawnData>
				{
					new WeightedSpawnData { objectToSpawn = s_SproutPrefab, weight = 3 },
					new WeightedSpawnData { objectToSpawn = s_WalkerPrefab, weight = 1 }
				};
				spawn.treasureChest = s_TreasureCratePrefab;
				spawn.canSpawnChest = true;
			}
			return new ObjectiveClearWaves.WaveData { waveSpawnParent = parent };
		}

		static void RunSprouts()
		{
			Object.Instantiate(s_SproutPrefab, new Vector3(-3, 0.5f, 0), Quaternion.identity);
			Object.Instantiate(s_SproutPrefab, new Vector3(3, 0.5f, 0), Quaternion.identity);
		}

		// A plain enemy: a trigger body that the player's shots hit and that hurts the player on
		// contact, dropping orbs, a vaccine heap or a bullet when it dies.
		static GameObject RunEnemy(string name, EnemyMovementBehaviour.MovementType movement, int health)
		{
			GameObject root = Make(name);
			root.tag = "Enemy";
			root.layer = LayerMask.NameToLayer("Enemy");
			root.AddComponent<Rigidbody>().useGravity = false;
			Box(root, Vector3.one, true);
			root.AddComponent<Animator>();
			var enemy = root.AddComponent<EnemyHealth>();
			enemy.health = health;
			enemy.damageIndicator = WorldIndicatorPrefab;
			var moves = root.AddComponent<EnemyMovementBehaviour>();
			moves.Type = movement;
			moves.movementSpeed = 2f;
			var hit = root.AddComponent<EnemyDealDamageOnHit>();
			hit.damage = 1;
			hit.damageTrigger = root.AddComponent<EnemyDamageTrigger>();
			var drop = root.AddComponent<DropOnDeath>();
			drop.useDropPool = true;
			drop.dropPool = new List<WeightedSpawnData>
			{
				new WeightedSpawnData { objectToSpawn = ExperienceOrbDropperPrefab, weight = 3 },
				new WeightedSpawnData { objectToSpawn = VaccineDropPrefab, weight = 1 },
				new WeightedSpawnData { objectToSpawn = BulletDropPrefab, weight = 1 }
			};
			return root;
		}

		// What a spawn point may raise instead of an enemy: a crate to break with the store's chest
		// inside.
		static GameObject BuildTreasureCrate()
		{
			GameObject root = Make("TreasureCrate");
			root.tag = "Enemy";
			root.layer = LayerMask.NameToLayer("Enemy");
			Box(root, Vector3.one, true);
			root.AddComponent<EnemyHealth>().health = 10;
			var chest = Host.Prefab(() => Add<Chest>("Chest").gameObject);
			chest.GetComponent<Chest>().interactionDistance = 2.5f;
			root.AddComponent<DropOnDeath>().itemToDrop = chest;
			return root;
		}

		static void BuildStore()
		{
			var store = Ui<UIStore>("Store", null);
			store.gameObject.AddComponent<Canvas>();
			Transform t = store.transform;
			store.storeCards = new[] { StoreCard("BuyCard1", t), StoreCard("BuyCard2", t), StoreCard("BuyCard3", t) };
			store.buttonContinue = Ui<Button>("StoreContinue", t);

			var refresh = Ui<Button>("StoreRefresh", t).gameObject.AddComponent<ButtonInteractAfterReward>();
			refresh.type = ButtonInteractAfterReward.RewardType.StoreRefresh;
			refresh.invokeAfterReward = new UnityEvent();
			refresh.invokeAfterReward.AddListener(store.Refresh);
			refresh.GetComponent<Button>().onClick.AddListener(refresh.Interact);

			var progress = Ui<ProgressSlider>("Progress", t);
			progress.sliderProgress = Ui<Slider>("ProgressSlider", progress.transform);
			progress.textProgress = Ui<Text>("ProgressText", progress.transform);
		}

		static UIItemStoreCard StoreCard(string button, Transform parent)
		{
			var card = Ui<UIItemStoreCard>("StoreCard", parent);
			Transform t = card.transform;
			card.imageTier = Ui<Image>("Tier", t);
			card.textTier = Ui<Text>("TierText", t);
			card.textTitle = Ui<Text>("Title", t);
			card.textDescription = Ui<Text>("Description", t);
			card.imageIcon = Ui<Image>("Icon", t);
			card.buttonSelect = Ui<Button>(button, t);
			card.textButton = Ui<Text>("Price", card.buttonSelect.transform);
			return card;
		}

		static void BuildStats()
		{
			Floor();
			Make("PlayerSpawn");
			var stats = Ui<UI.Stats>("Stats", null);
			stats.gameObject.AddComponent<Canvas>();
			Transform t = stats.transform;
			stats.cardUnlockPrefab = s_StatsUnlockPrefab;
			stats.itemPrefab = s_StatsItemPrefab;
			stats.unlockHolder = Rect("Unlocks", t);
			stats.itemHolder = Rect("Items", t);
			stats.buttonContinue = Ui<Button>("StatsContinue", t);
			stats.textTime = Ui<Text>("Time", t);
			stats.textVaccineCollected = Ui<Text>("VaccineCollected", t);
			stats.textVaccineUsed = Ui<Text>("VaccineUsed", t);
			stats.textKills = Ui<Text>("Kills", t);
			stats.textDamage = Ui<Text>("Damage", t);
			stats.textDamageMultiplier = Ui<Text>("DamageMultiplier", t);
			stats.textCrit = Ui<Text>("Crit", t);
			stats.textMovementSpeed = Ui<Text>("MovementSpeed", t);
			stats.textCapacity = Ui<Text>("Capacity", t);
			stats.gameObject.AddComponent<StatsIntroAnimation>();
		}

		static GameObject BuildStatsUnlock()
		{
			var unlock = Ui<StatsUnlock>("StatsUnlock", null);
			Transform t = unlock.transform;
			unlock.imageTierBackground = Ui<Image>("Tier", t);
			unlock.textTier = Ui<Text>("TierText", t);
			unlock.imageIcon = Ui<Image>("Icon", t);
			unlock.textTitle = Ui<Text>("Title", t);
			unlock.textDesc = Ui<Text>("Description", t);
			return unlock.gameObject;
		}

		// The death scene: a while, then the stats screen.
		static void RunStatsTimer()
		{
			var timer = Add<ChangeLevelTimer>("ChangeLevelTimer");
			timer.enterStatsScene = true;
			timer.loadTime = 3f;
		}
	}

	// The stats screen's intro animation: its animation event at the end starts the reveal.
	public class StatsIntroAnimation : MonoBehaviour
	{
		IEnumerator Start()
		{
			yield return new WaitForSeconds(1f);
			GetComponent<Stats>().AnimationEvent_ShowUnlocks();
		}
	}
}
