/*
 * Runs the game's session flow from one persistent object: it loads and saves player progress,
 * chooses the active character, moves the run through a list of world tiers, and loads scenes with
 * callbacks that spawn the player or start fades. Awake loads the save and hooks input and card
 * unlocks, and Start restores unlocked cards and either sends the player home or records the
 * already open scene as the current level. PlayNextLevel, EnterStore, RestartLevel and the Enter
 * methods all go through ChangeScene, which saves first and then runs DoChangeScene as a
 * coroutine. Other systems follow along through the static events raised at each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RogueAdventure.Cards;
using RogueAdventure.UI;
using Rewired;
using NORTEZA;
using NORTEZA.Helpers;
using NORTEZA.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace RogueAdventure
{
	public class GameMaster : Singleton<GameMaster>
	{
		public enum GameState
		{
			Running,
			Paused
		}

		public enum PlayerCharacters
		{
			EMPTY = -1,
			Bob = 0,
			Spoopy = 1,
			Billy =2
		}

		public GameObject audioSourcePrefab;

		/// <summary>
		/// Loaded in Awake and saved under the key m_ActiveSteamUser + "_playerdata"; a new
		/// PlayerData is used when nothing loads.
		/// </summary>
		private PlayerData m_PlayerData;
		public PlayerData Player => m_PlayerData;

		public GameObject PlayerObject;
		private GameObject m_CurrentPlayer;
		public GameObject CurrentPlayer => m_CurrentPlayer;

		public static event Action OnGameInitialized;
		public static event Action OnGameEnded;
		public static event Action OnGameResumed;

		/// <summary>
		/// Replaced with a fresh instance each time SetCharacter runs, so switching character also
		/// resets the session values.
		/// </summary>
		private SessionAttributes m_CurrentSessionAttributes;
		public SessionAttributes CurrentSessionAttributes
		{
			get{ return m_CurrentSessionAttributes; }
			private set{ m_CurrentSessionAttributes = value; }
		}
		
		private PlayerBaseStats m_CurrentCharacterBaseStats;
		public PlayerBaseStats CurrentCharacterBaseStats => m_CurrentCharacterBaseStats;

		/// <summary>
		/// Needs SetCharacter to have run first, since both the session attributes and the base
		/// stats are only assigned there.
		/// </summary>
		public void ResetHealth()
		{
			CurrentSessionAttributes.CurrentHealth = CurrentCharacterBaseStats.StartHealth;
		}
			
		private string m_ActiveSteamUser = string.Empty;
		private PlayerCharacters m_CurrentPlayerCharacter = PlayerCharacters.EMPTY;
		public PlayerCharacters CurrentPlayerCharacter => m_CurrentPlayerCharacter;
		public static event Action<PlayerCharacters> OnPlayerCharacterChanged;
		public GameObject touchControllers;

		public PlayerCharacters DefaultCharacter;
		public GameObject PlayerCharacter_Bob;
		public GameObject PlayerCharacter_Spooy;
		public GameObject PlayerCharacter_Billy;

		private GameObject m_ActiveCharacterObject;

		public GameObject ActiveCharacter => m_ActiveCharacterObject;

		private GameState m_CurrentGameState;

		public GameState CurrentGameState
		{
			// The setter raises OnGameStateChanged only when the value actually changes, so
			// pausing twice gives one event.
			get{ return m_CurrentGameState; }
			private set
			{
				if (m_CurrentGameState != value)
				{
					m_CurrentGameState = value;
					OnGameStateChanged?.Invoke(m_CurrentGameState);
				}
			}
		}

		public static event Action<GameState> OnGameStateChanged;

		public Unlocker unlocker;
		public GameObject touchButtonInteract;


		public static event Action<string> OnGameSceneChanged;
		public static event Action OnSceneWasLoaded;
		public GameObject eventSystemObject;

		public AudioMixer masterMixer;

		/// <summary>
		/// Removes the pause delegate that Awake added to Rewired player 0, so the input system
		/// does not keep calling into a destroyed object.
		/// </summary>
		private void OnDestroy()
		{
			if( null != Rewired.ReInput.players) {
				foreach( var player in ReInput.players.AllPlayers) {
					if (player.id == 0)
						player.RemoveInputEventDelegate(HandlePause);
				}
			}
		}

		private void HandlePause(InputActionEventData data)
		{
			// Pause input is ignored in these non-gameplay scenes.
			switch (SceneManager.GetActiveScene().name)
			{
				case "outro":
				case "home_inside_outro":
				case "deathscene":
				case "intro":
				case "store":
				case "stats":
					return;
			}
				
			if (CurrentGameState != GameState.Paused)
			{
				TogglePause(true);
			}
			else
			{
				TogglePause(false);
			}
		}
		
		protected override void Awake()
		{
			// The instance is claimed before base.Awake runs; a later duplicate sees Instance !=
			// this and stops before hooking input, loading the save or loading the HUD.
			if (Instance == null)
			{
				Instance = this;
			}

			base.Awake();

			if (Instance != this)
			{
				return;
			}
			
			Application.targetFrameRate = 30;

			if( null != Rewired.ReInput.players) {
				// Only player 0 gets the pause handler, which fires on release of action 18.
				foreach( var player in ReInput.players.AllPlayers) {
					if (player.id == 0)
						player.AddInputEventDelegate(HandlePause, Rewired.UpdateLoopType.Update,
							Rewired.InputActionEventType.ButtonJustReleased, 18);
				}
			}
			
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				switch (SceneManager.GetActiveScene().name)
				{
					case "outro":
					case "home_inside_outro":
					case "deathscene":
					case "intro":
					case "store":
					case "stats":
						return;
				}
				
				if (CurrentGameState != GameState.Paused)
				{
					TogglePause(true);
				}
				else
				{
					TogglePause(false);
				}
			}

			if (eventSystemObject != null)
			{
				eventSystemObject.gameObject.SetActive(true);
			}
			
			// The key joins the user string and "_playerdata", and SaveGame writes to the same
			// key.
			m_PlayerData = FileHelper.LoadData<PlayerData>(m_ActiveSteamUser +"_playerdata");

			if (m_PlayerData == null)
			{
				m_PlayerData = new PlayerData();
			}

			// A card type is stored and saved only once; later unlocks of the same type change
			// nothing and do not write the file.
			Card.OnCardUnlocked += card =>
			{
				if (!m_PlayerData.unlockedCards.Contains((int) card.type))
				{
					m_PlayerData.unlockedCards.Add((int)card.type);
					SaveGame();	
				}
			};
			
			// The additive "hud" scene is loaded once here, and DoChangeScene reloads it only when
			// asked through loadHUD.
			StartCoroutine(LoadHUD());
		}

		public void UnlockCharacter(PlayerCharacters character, bool silent = false)
		{
			// Unlocking a character twice is a no-op: no second save and no second event. silent
			// still saves but suppresses OnCharacterUnlocked.
			if (!m_PlayerData.unlockedCharacters.Contains((int)character))
			{
				m_PlayerData.unlockedCharacters.Add((int)character);

				SaveGame();
				
				if (!silent && OnCharacterUnlocked != null)
				{
					OnCharacterUnlocked(character);
				}
			}	
		}
		
		public static event Action<PlayerCharacters> OnCharacterUnlocked;

		public bool IsCharacterUnlocked(PlayerCharacters character)
		{
			switch (character)
			{
				// EMPTY and Bob always count as unlocked; Spoopy and Billy depend on the save, and
				// any value outside the enum returns false.
				case PlayerCharacters.EMPTY:
				case PlayerCharacters.Bob:
					return true;
				
				case PlayerCharacters.Spoopy:
				case PlayerCharacters.Billy:
					return m_PlayerData.unlockedCharacters.Contains((int) character);
			}

			return false;
		}
		
		private void Start()
		{
			// Replays saved card unlocks on CardMaster; stored types it no longer returns are
			// skipped with a warning instead of failing.
			if (m_PlayerData.unlockedCards != null)
			{
				for (int i = 0; i < m_PlayerData.unlockedCards.Count; i++)
				{
					var card = RogueAdventure.Cards.CardMaster.Instance.GetCard((Card.CardType)m_PlayerData.unlockedCards[i]);
					if (card != null)
					{
						CardMaster.Instance.GetCard((Card.CardType) m_PlayerData.unlockedCards[i]).Unlock(true);
					}
					else
					{
						Debug.LogWarning("Trying to unlock removed, or disabled card");
					}
				}
			}

			InitGame();
						
			// The three home scenes send the player home. Any other scene name becomes the current
			// level, so RestartLevel can reload a scene opened directly in the editor.
			switch (SceneManager.GetActiveScene().name)
			{
				case "init":
					EnterHome();
					break;
				case "home_inside":
					EnterHome();
					break;
				case "home_yard":
					EnterHome();
					break;
				default:
					m_CurrentTierLevel = SceneManager.GetActiveScene().name;
					break;
			}
			
			// Both volumes default to 100 when no preference is stored and go through
			// ConvertToDecibel before reaching the mixer.
			masterMixer.SetFloat("GameVolume", PlayerPrefs.GetFloat("QualitySettingSFXVolume", 100f).ConvertToDecibel());
			masterMixer.SetFloat("MusicVolume", PlayerPrefs.GetFloat("QualitySettingMusicVolume", 100f).ConvertToDecibel());
		}

		private void OnEnable()
		{
			PlayerHealth.OnPlayerDeath += HandlePlayerDeath;
		}

		private void OnDisable()
		{
			PlayerHealth.OnPlayerDeath -= HandlePlayerDeath;
		}

		public bool IsNextBossLevel()
		{
			// True when the current index is the second to last; with 5 tiers that is index 3.
			return m_CurrentTierNumber == tiers.Count - 2;
		}
		
		public void TogglePause(bool isPaused)
		{
			if (isPaused)
			{
				CurrentGameState = GameState.Paused;

				// timeScale 0 freezes time-scaled updates, and AudioListener.pause stops audio
				// until the game is unpaused.
				Time.timeScale = 0;
				AudioListener.pause = true;
			}
			else
			{
				CurrentGameState = GameState.Running;

				Time.timeScale = 1;
				AudioListener.pause = false;
			}
		}

		

		public List<WorldTier> tiers;
		/// <summary>
		/// A null tier means no run is in progress; InitGame clears it and PlayNextLevel sets it.
		/// </summary>
		private WorldTier m_CurrentTier;
		private int m_CurrentTierNumber = 0;
		/// <summary>
		/// Scene name of the level being played, which RestartLevel reloads.
		/// </summary>
		private string m_CurrentTierLevel;
		
		public KeyValuePair<int,int> GetProgress()
		{
			

			if (m_CurrentTier == null)
			{
				// With no run in progress the pair is (0, 100); otherwise it is the 1-based tier
				// number and the tier count.
				return new KeyValuePair<int, int>(0,100);
			}
			else
			{
				return new KeyValuePair<int, int>(m_CurrentTierNumber + 1, tiers.Count);
			}
		}

		public string GetProgressPercentageString()
		{
			if (m_CurrentTier == null)
			{
				return "0%";
			}
			else
			{
				Debug.Log("CurrentTier: " + m_CurrentTierNumber + " Total: " + m_CurrentTier.levels.Count + " TIER PERCENTAGE: " + ((m_CurrentTierNumber+1) / (double)tiers.Count * 100));
				// With 3 tiers at index 0 this gives 1/3*100 = 33.333… and prints "33.33%"; with 4
				// tiers at index 1 it gives 50, printed as "50%".
				return ((m_CurrentTierNumber+1) / (double)tiers.Count * 100).ToString("#.##") + "%";
			}
		}

		public void SetCharacter(GameObject character)
		{
			m_ActiveCharacterObject = character;

			m_CurrentCharacterBaseStats = m_ActiveCharacterObject.GetComponent<PlayerBaseStats>();

			CurrentSessionAttributes = new SessionAttributes(m_CurrentCharacterBaseStats);

			// Updates the already spawned player as well; before any spawn only the stored object
			// and stats change.
			if (CurrentPlayer != null)
			{
				CurrentPlayer.GetComponent<PlayerCharacter>().SetCharacter(character);
			}
		}

		public void StartNewGame()
		{
			InitGame();

			EnterHome();
		}
		
		private void InitGame()
		{
			// force makes the default character apply even when it is already selected, so base
			// stats and session attributes are rebuilt.
			ChangeCharacter(DefaultCharacter, true);

			CardMaster.Instance.ResetCards();
			m_CurrentTier = null;

			OnGameInitialized?.Invoke();
		}

		public void ChangeCharacter(PlayerCharacters character, bool force = false)
		{
			if (m_CurrentPlayerCharacter == character && !force)
			{
				return;
			}
			
			// A locked character is still applied; the check only logs a warning.
			if (!IsCharacterUnlocked(character))
			{
				Debug.LogWarning("SETTING LOCKED CHARACTER, WHY?");
			}

			m_CurrentPlayerCharacter = character;

			switch (character)
			{
				case PlayerCharacters.Bob:
					SetCharacter(PlayerCharacter_Bob);
					break;

				case PlayerCharacters.Spoopy:
					SetCharacter(PlayerCharacter_Spooy);
					break;
				
				case PlayerCharacters.Billy:
					SetCharacter(PlayerCharacter_Billy);
					break;
				
				// EMPTY sets the current value and raises the event but leaves the active
				// character object unchanged.
				default: break;
			}

			OnPlayerCharacterChanged?.Invoke(m_CurrentPlayerCharacter);
		}

		public WorldTier CurrentTier => m_CurrentTier;
		public int CurrentTierNumber => m_CurrentTierNumber;

		public void PlayNextLevel()
		{
			// A new run starts at tier 0; otherwise the search starts at the tier after the
			// current one.
			if (m_CurrentTier == null)
			{
				m_CurrentTierNumber = 0;
			}
			else
			{
				m_CurrentTierNumber++;
			}

			var rand = new System.Random(Time.time.GetHashCode() + Random.Range(1, 10));

			// Tries each tier from the start index and stops at the first one whose IsTierPlayable
			// accepts a draw from rand.
			for (int i = m_CurrentTierNumber; i < tiers.Count; i++)
			{
				m_CurrentTierNumber = i;

				if (tiers[m_CurrentTierNumber].IsTierPlayable(rand.NextDouble()))
				{
					Debug.Log("Tier " + m_CurrentTierNumber + " is playable, continuing");
					break;
				}
			}

			// Taken when the start index already equals tiers.Count; with 4 tiers and current
			// index 3 the index becomes 4, the loop does not run, and the run ends with a fade and
			// EnterOutro after 2 seconds.
			if (m_CurrentTierNumber >= tiers.Count)
			{
				OnGameEnded?.Invoke();

				m_CurrentTier = null;
				m_CurrentTierNumber = 0;

				GetComponent<ScreenFader>().BeginFade(1, 1f);
				// Invoke finds EnterOutro by its name as a string, so renaming that method breaks
				// this call without a compile error.
				Invoke("EnterOutro", 2f);

				return;
			}
			
			m_CurrentTier = tiers[m_CurrentTierNumber];
			
			m_CurrentTierLevel = m_CurrentTier.GetRandomLevel();
			
			if (string.IsNullOrEmpty(m_CurrentTierLevel))
			{
				Debug.LogError("Tier does not contain any levels!");
				return;
			}
			
			ChangeScene(m_CurrentTierLevel, SpawnPlayer);
		}

		

		public void RestartLevel()
		{
			if (string.IsNullOrEmpty(m_CurrentTierLevel))
			{
				StartNewGame();
			}
			else
			{
				Debug.Log("Restarting tier: " + m_CurrentTierLevel);
				ChangeScene(m_CurrentTierLevel, SpawnPlayer);

				// Raised right after the coroutine starts, before the level has finished loading.
				OnGameResumed?.Invoke();
			}
		}

		public void EnterStartScene()
		{
			ChangeScene("home_yard", () =>
			{
				SpawnPlayer();
			});
		}
		
		public void EnterStore()
		{
			// At or past the last tier index the store is skipped.
			if (m_CurrentTierNumber >= tiers.Count - 1)
			{
				PlayNextLevel();
			}
			else
			{
				var cards = CardMaster.Instance.GetRandomNotActivatedNotLockedCards(3);

				// The store opens only if three real cards are available; if the draw contains
				// EmptyCard, the next level loads instead.
				if (!cards.Contains(CardMaster.Instance.EmptyCard))
				{
					ChangeScene("store");
				}		
				else
				{
					PlayNextLevel();
				}
			}
		}

		public void EnterHome()
		{
			ChangeScene("home_inside", () =>
			{
				SpawnPlayer();
			});
		}

		private void EnterDeathOutro()
		{
			ChangeScene("deathscene", () =>
			{
				GetComponent<ScreenFader>().BeginFade(-1, 5f);
			});
		}
		
		
		
		public void EnterOutro()
		{
			ChangeScene("home_inside_outro", () =>
			{
				GetComponent<ScreenFader>().BeginFade(-1, 5f);
			});
		}

		public void EnterStatsScene(bool gameFailed = true)
		{
			ChangeScene("stats", () =>
			{
				if (PlayerObject != null)
				{
					// Places a copy of the player at the spawn point for display. The copy is not
					// stored as the current player, its input is disabled, and it plays "dead"
					// when the run failed.
					var spawn = GameObject.Find("PlayerSpawn");

					if (spawn != null)
					{
						var dummy = Instantiate(PlayerObject, spawn.transform.position,
							Quaternion.identity);
						dummy.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

						dummy.transform.position = spawn.transform.position;
						dummy.GetComponent<PlayerMovement>().characterTrans.forward = spawn.transform.forward;
						dummy.GetComponent<PlayerCharacter>().DisableInput();
						
						if (gameFailed)
						{
							dummy.GetComponent<PlayerCharacter>().Anim.SetTrigger("dead");
						}

					}
				}
			}, false);
		}
		
		private void ChangeScene(string sceneName, Action callback = null, bool delayedSpawn = true, bool loadHUD = false)
		{
			// Progress is saved before every scene change.
			SaveGame();
			
			StartCoroutine(DoChangeScene(sceneName, callback, delayedSpawn, loadHUD));
		}
		
		private IEnumerator DoChangeScene(string scenename, Action callback = null, bool delayedSpawn = true, bool loadHUD = false)
		{
			Singleton<UIHUDCanvas>.Instance.HideHUD();

			// Touch controls stay off during the load and turn back on at the end unless the new
			// scene is one of those listed below.
			touchControllers.SetActive(false);

			var ao = SceneManager.LoadSceneAsync(scenename, LoadSceneMode.Single);

			while (!ao.isDone)
			{
				yield return null;
			}
			
			OnGameSceneChanged?.Invoke(SceneManager.GetActiveScene().name);

			// Order after loading: OnGameSceneChanged, the optional HUD load, the callback (for
			// example SpawnPlayer), and then OnSceneWasLoaded.
			if (loadHUD)
			{
				yield return StartCoroutine(LoadHUD());
			}

			if (callback != null)
			{
				callback();
			}

			OnSceneWasLoaded?.Invoke();

			switch (SceneManager.GetActiveScene().name)
			{
				case "init":
				case "deathscene":
				case "norteza_logo":
				case "intro":
				case "intro_level":
				case "store":
				case "stats":
				case "outro":
				case "home_inside_outro":
					yield break;
			}

			touchControllers.SetActive(true);
		}

		

		private IEnumerator LoadHUD(Action callback = null)
		{
			var ao = SceneManager.LoadSceneAsync("hud", LoadSceneMode.Additive);

			while (!ao.isDone)
			{
				yield return null;
			}

			if (callback != null) callback();
		}

		public void SpawnPlayer()
		{
			if (PlayerObject != null)
			{
				// The scene must contain an object named "PlayerSpawn", or no player is created.
				var spawn = GameObject.Find("PlayerSpawn");

				if (spawn == null)
				{
					Debug.LogError("No player spawnpoint found");
					return;
				}

				var newPlayer = Instantiate(PlayerObject, spawn.transform.position, Quaternion.identity);
				
				// The player body gets a fixed 90-degree yaw, while the character and projectile
				// transforms are turned to face the spawn point's forward.
				newPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
				
				newPlayer.transform.position = spawn.transform.position;
				newPlayer.GetComponent<PlayerMovement>().characterTrans.forward = spawn.transform.forward;
				newPlayer.GetComponent<PlayerMovement>().projectileTransRotator.rotation = Quaternion.LookRotation(spawn.transform.forward, Vector3.up);

				m_CurrentPlayer = newPlayer;
				m_CurrentPlayer.GetComponent<PlayerCharacter>().Anim.SetTrigger("emerge");

				Singleton<UIHUDCanvas>.Instance.ShowHUD();

				GameEvents.TriggerEvent(GameEvents.Events.PlayerSpawned);
				
				
			}
		}

		private void HandlePlayerDeath()
		{
			OnGameEnded?.Invoke();

			Singleton<UIHUDCanvas>.Instance.ShowRespawnWindow();
			// Listeners are cleared before new ones are added, so repeated deaths do not stack
			// respawn or home handlers.
			Singleton<UIHUDCanvas>.Instance.respawnWindowButtonRespawn.onClick.RemoveAllListeners();
			
			Singleton<UIHUDCanvas>.Instance.respawnWindowButtonRespawn.onClick.AddListener(() =>
			{
				Singleton<UIHUDCanvas>.Instance.respawnWindowButtonReturnHome.interactable = false;
				Singleton<UIHUDCanvas>.Instance.respawnWindowButtonRespawn.interactable = false;
				Singleton<UIHUDCanvas>.Instance.HideRespawnWindow();

				CurrentSessionAttributes.CurrentHealth = CurrentCharacterBaseStats.StartHealth;
				// The current cost is paid before it is raised, so each respawn charges the price
				// shown and the next one costs more.
				CurrentSessionAttributes.RemoveVaccine(CurrentSessionAttributes.RespawnCost);
				CurrentSessionAttributes.IncreaseRespawnCost();

				RestartLevel();
			});
			
			Singleton<UIHUDCanvas>.Instance.respawnWindowButtonReturnHome.onClick.RemoveAllListeners();
			
			Singleton<UIHUDCanvas>.Instance.respawnWindowButtonReturnHome.onClick.AddListener(() =>
			{
				Singleton<UIHUDCanvas>.Instance.respawnWindowButtonRespawn.interactable = false;
				Singleton<UIHUDCanvas>.Instance.respawnWindowButtonReturnHome.interactable = false;

				Singleton<UIHUDCanvas>.Instance.HideRespawnWindow();

				GetComponent<ScreenFader>().BeginFade(1, 1f);
				// EnterDeathOutro is called by name after the 2-second fade-out, so that method
				// name must not change.
				Invoke("EnterDeathOutro", 2f);
			});
		}

		public void SaveGame()
		{
			FileHelper.SaveData<PlayerData>(m_PlayerData, m_ActiveSteamUser + "_playerdata");
		}
	}
}
