using System;
using System.IO;
using NORTEZA;
using RogueAdventure.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace RogueAdventure.Tests
{
	public class SceneHelperTests
	{
		// A program run that starts with the scene, in a fresh engine and save folder.
		static void Start(string scene)
		{
			Game.Boot();
			World.Setup();
			SceneManager.LoadScene(scene);
			Host.Frame();
		}

		// Job 26: the logo's and the intro's timers lead on to "init", which boots the game.
		[Fact]
		public void TheLogoAndIntroTimersLeadToInit()
		{
			Start("norteza_logo");
			Host.Seconds(2.2f);
			Assert.Equal("intro", Game.Scene);
			Host.Seconds(3.5f);
			Assert.Equal("intro", Game.Scene);
			Host.Seconds(1);
			Assert.Equal("home_inside", Game.Scene);
			Assert.True(Game.Master.CurrentPlayer != null);
		}

		// Escape skips the intro to "init" at once, and the timer's own load never follows.
		[Fact]
		public void EscapeSkipsTheIntroToInitOnce()
		{
			Start("intro");
			Host.Seconds(1);

			Input.SetKey(KeyCode.Escape, true);
			Host.Frame();
			Input.SetKey(KeyCode.Escape, false);
			Host.Frames(3);
			Assert.Equal("home_inside", Game.Scene);
			Host.Seconds(6);
			Assert.Equal("home_inside", Game.Scene);
		}

		// A small "outro" and "stats" of the test's own (the run's scenes are built elsewhere): the
		// store page button, continue, and a timer to the stats screen.
		static Outro Outro(bool timer)
		{
			Game.Boot();
			Host.RegisterScene("stats", () => World.Make("PlayerSpawn"));
			Host.RegisterScene("outro", () =>
			{
				var outro = World.Add<Outro>("Outro");
				outro.buttonViewOnGreenlight = World.Ui<Button>("Greenlight", outro.transform);
				outro.buttonContinue = World.Ui<Button>("Continue", outro.transform);
				var change = outro.gameObject.AddComponent<ChangeLevelTimer>();
				change.enterStatsScene = timer;
				change.loadTime = 3f;
			});
			SceneManager.LoadScene("outro");
			Host.Frames(2);
			return UnityEngine.Object.FindObjectOfType<Outro>();
		}

		// enterStatsScene enters "stats" after loadTime.
		[Fact]
		public void TheOutroTimerEntersTheStatsScene()
		{
			Outro(true);
			Host.Seconds(2.5f);
			Assert.Equal("outro", Game.Scene);
			Host.Seconds(1);
			Assert.Equal("stats", Game.Scene);
		}

		// The outro opens the game's page, and continue starts a new game at home.
		[Fact]
		public void TheOutroOpensThePageAndContinueStartsANewGame()
		{
			Outro outro = Outro(false);
			Game.Master.ChangeCharacter(GameMaster.PlayerCharacters.Billy, true);
			var output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			outro.buttonViewOnGreenlight.onClick.Invoke();
			Console.SetOut(console);
			Assert.Contains("OpenURL: http://steamcommunity.com/sharedfiles/filedetails/?id=610873598", output.ToString());

			outro.buttonContinue.onClick.Invoke();
			Assert.False(outro.buttonContinue.interactable);
			Host.Seconds(1);

			Assert.Equal("home_inside", Game.Scene);
			Assert.Equal(GameMaster.PlayerCharacters.Bob, Game.Master.CurrentPlayerCharacter);
			Assert.True(Game.Master.CurrentPlayer != null);
		}

		// The touch canvas hides in menu scenes and shows in play; the music fades in a clip in play
		// and stops in the outro.
		[Fact]
		public void TheTouchCanvasAndTheMusicFollowTheScene()
		{
			Game.Boot();
			Canvas touch = UnityEngine.Object.FindObjectOfType<BobMobileCanvas>().m_Canvas;
			AudioSource music = Game.Master.GetComponent<AudioSource>();
			Assert.True(touch.enabled);
			Host.Seconds(2.5f);
			Assert.Contains(music.clip, Game.Master.GetComponent<GameMusic>().gameMusic);
			Assert.True(music.isPlaying);
			Assert.Equal(1f, music.volume);

			Host.RegisterScene("home_inside_outro", () => { });
			Game.Master.EnterOutro();
			Host.Frames(3);
			Assert.False(touch.enabled);
			Host.Seconds(2.5f);
			Assert.False(music.isPlaying);
			Assert.Equal(0f, music.volume);
		}

		// The yard brightens over its lerp time, the lighthouse turns, the seagull circles it at the
		// same distance and the light cone's mesh is hidden; the camera renders depth.
		[Fact]
		public void TheYardsSceneryRuns()
		{
			Game.Boot();
			Game.Master.EnterStartScene();
			Host.Frames(3);
			Assert.InRange(RenderSettings.ambientIntensity, 0.2f, 0.25f);
			Transform lighthouse = GameObject.Find("Lighthouse").transform;
			Transform seagull = GameObject.Find("Seagull").transform;
			float distance = Vector3.Distance(seagull.position, lighthouse.position);
			Vector3 start = seagull.position;
			float turned = lighthouse.rotation.eulerAngles.y;

			Host.Seconds(3);

			Assert.Equal(1f, RenderSettings.ambientIntensity, 2);
			Assert.Equal(turned + 135f, lighthouse.rotation.eulerAngles.y, 1);
			Assert.Equal(distance, Vector3.Distance(seagull.position, lighthouse.position), 3);
			Assert.Equal(start.y, seagull.position.y, 3);
			Assert.NotEqual(start, seagull.position);
			Assert.False(GameObject.Find("LightCone").GetComponent<MeshRenderer>().enabled);
			Assert.Equal(DepthTextureMode.Depth, UnityEngine.Camera.main.depthTextureMode);
		}
	}
}
