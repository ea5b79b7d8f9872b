/*
 * The settings screen (opened from the pause menu) and the respawn ad button in "hud"; the touch
 * controls' canvas under the GameMaster; the GameMaster's music and the main camera's shake and
 * depth; the "norteza_logo" and "intro" cutscenes, whose timers lead on to "init"; the yard's light,
 * lighthouse and seagull.
 */
using NORTEZA;
using NORTEZA.Helpers;
using RogueAdventure.Camera;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		// Where the joystick's knob rests, in screen pixels.
		public static readonly Vector3 JoystickRest = new Vector3(150, 150, 0);

		static partial void BuildSettings(Transform hud)
		{
			UIMenuCanvas menu = null;
			for (int i = 0; i < hud.childCount; i++)
			{
				menu = menu ?? hud.GetChild(i).GetComponent<UIMenuCanvas>();
			}
			GameObject mainMenu = menu.rtMainMenu.gameObject;
			var settings = Inactive(Rect("SettingsPanel", menu.menuPanel).gameObject).AddComponent<UISettings>();
			Transform s = settings.transform;
			settings.sliderResolution = Setting("Resolution", s, out settings.textResolution);
			settings.sliderFullscreen = Setting("Fullscreen", s, out settings.textFullscreen);
			settings.sliderQuality = Setting("Quality", s, out settings.textQuality);
			settings.sliderAntialiasing = Setting("Antialiasing", s, out settings.textAntialiasing);
			settings.sliderScreenshake = Setting("Screenshake", s, out settings.textScreenShake);
			settings.sliderGameAudioVolume = Setting("GameVolume", s, out settings.textGameAudioVolume);
			settings.sliderGameMusicVolume = Setting("MusicVolume", s, out settings.textGameMusicVolume);
			settings.buttonApply = Ui<Button>("Apply", s);
			settings.masterMixer = Singleton<GameMaster>.Instance.masterMixer;
			Ui<Button>("Settings", mainMenu.transform).onClick.AddListener(() =>
			{
				mainMenu.SetActive(false);
				settings.gameObject.SetActive(true);
			});
			Ui<Button>("SettingsBack", s).onClick.AddListener(() =>
			{
				settings.gameObject.SetActive(false);
				mainMenu.SetActive(true);
			});

			GameObject ad = hud.GetComponent<UIHUDCanvas>().gameObjectAdRespawn;
			var reward = ad.AddComponent<ButtonInteractAfterReward>();
			reward.type = ButtonInteractAfterReward.RewardType.Respawn;
			reward.invokeAfterReward = new UnityEvent();
			reward.invokeAfterReward.AddListener(ad.AddComponent<RespawnButtonHelper>().Restart);
			ad.AddComponent<Button>().onClick.AddListener(reward.Interact);
		}

		static Slider Setting(string name, Transform panel, out Text text)
		{
			text = Ui<Text>(name + "Text", panel);
			return Ui<Slider>(name, panel);
		}

		// The canvas stays on, so that it hears every scene load; GameMaster turns the controls
		// under it on and off.
		static partial void BuildTouchControls(GameObject touchControls)
		{
			Transform master = touchControls.transform.parent;
			var canvas = Ui<BobMobileCanvas>("TouchCanvas", master);
			canvas.m_Canvas = canvas.gameObject.AddComponent<Canvas>();
			touchControls.transform.SetParent(canvas.transform, false);
			Ui<BobMobileJoystick>("Joystick", touchControls.transform).transform.position = JoystickRest;
			master.GetComponent<GameMaster>().touchButtonInteract.AddComponent<BobMobileButton>().buttonAction = "Interact";
		}

		static partial void BuildMasterExtras(GameObject master, GameObject camera)
		{
			// The music starts silent and fades in on the first level.
			master.AddComponent<AudioSource>().volume = 0;
			var music = master.AddComponent<GameMusic>();
			music.gameMusic = new[] { Clip("music_game", 120f), Clip("music_game_2", 120f) };
			music.darknessMusic = new[] { Clip("music_darkness", 120f) };
			music.nuttingerMusic = new[] { Clip("music_nuttinger", 120f) };
			music.minibossMusic = new[] { Clip("music_miniboss", 120f) };

			var shake = camera.AddComponent<CameraShake>();
			shake.objectToShake = camera.transform;
			shake.shakeLerpSpeed = 20f;
			shake.attackIntensity = 0.15f;
			shake.attackDecay = 1f;
			shake.takeDamageIntensity = 0.5f;
			shake.takeDamageDecay = 1.5f;
			camera.AddComponent<EnableCameraDepthInForward>();
		}

		static partial void RegisterCutscenes()
		{
			Host.RegisterScene("norteza_logo", () => Timer("intro", 2f));
			Host.RegisterScene("intro", () => Timer("init", 4f));
		}

		static void Timer(string scene, float seconds)
		{
			var timer = Add<ChangeLevelTimer>("ChangeLevelTimer");
			timer.sceneName = scene;
			timer.loadTime = seconds;
		}

		// The yard brightens as the player comes out; the lighthouse turns, a seagull circles it,
		// and its light cone's editor mesh is hidden.
		static partial void DecorateYard()
		{
			var light = Add<LevelLightSettings>("LevelLight");
			light.ambientIntensityStart = 0.2f;
			light.ambientIntensityTarget = 1f;
			light.intensityLerpTime = 3f;
			var lighthouse = Add<LighthouseRotation>("Lighthouse", null, new Vector3(-20, 0, 20));
			lighthouse.RotationSpeed = 45f;
			Add<MeshRenderer>("LightCone", lighthouse.transform, new Vector3(0, 10, 0)).gameObject.AddComponent<DisableMeshRendererOnAwake>();
			var seagull = Add<RotateAround>("Seagull", null, new Vector3(-20, 12, 25));
			seagull.Target = lighthouse.transform;
			seagull.Speed = 30f;
		}
	}
}
