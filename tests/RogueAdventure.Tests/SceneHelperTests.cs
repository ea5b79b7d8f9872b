using System;
using System.Collections.Generic;
using System.IO;
using RogueAdventure.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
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

		// The logo's and the intro's timers lead on to "init", which boots the game.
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

		// Escape skips the intro to "init" at once, which boots home unpaused, and the timer's own
		// load never follows.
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
			Assert.Equal(1, Time.timeScale);
			Host.Seconds(6);
			Assert.Equal("home_inside", Game.Scene);
		}

		// The outro at home's timer loads "outro" by its name after loadTime; the outro opens the
		// game's page, and continue starts a new game at home.
		[Fact]
		public void TheOutroTimerLeadsToTheOutroWhoseContinueStartsANewGame()
		{
			Game.Boot();
			Game.Master.EnterOutro();
			Host.Seconds(2.5f);
			Assert.Equal("home_inside_outro", Game.Scene);
			Host.Seconds(1);
			Assert.Equal("outro", Game.Scene);
			Outro outro = UnityEngine.Object.FindObjectOfType<Outro>();
			Game.Master.ChangeCharacter(GameMaster.PlayerCharacters.Billy, true);
			var output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			outro.buttonViewOnGreenlight.onClick.Invoke();
			Console.SetOut(console);
			Assert.Contains("OpenURL: http", output.ToString());

			outro.buttonContinue.onClick.Invoke();
			Assert.False(outro.buttonContinue.interactable);
			Host.Seconds(1);

			Assert.Equal("home_inside", Game.Scene);
			Assert.Equal(GameMaster.PlayerCharacters.Bob, Game.Master.CurrentPlayerCharacter);
			Assert.True(Game.Master.CurrentPlayer != null);
		}

		// The touch canvas hides in the store and shows in a level; the music fades in a clip in
		// play, changes to the miniboss's on its level and stops in the outro, also when the outro
		// comes while that clip still fades in.
		[Fact]
		public void TheTouchCanvasAndTheMusicFollowTheScene()
		{
			Game.Boot();
			Canvas touch = UnityEngine.Object.FindObjectOfType<BobMobileCanvas>().m_Canvas;
			AudioSource music = Game.Master.GetComponent<AudioSource>();
			GameMusic clips = Game.Master.GetComponent<GameMusic>();
			Host.Seconds(2.5f);
			Assert.True(touch.enabled);
			Assert.Contains(music.clip, clips.gameMusic);
			Assert.True(music.isPlaying);
			Assert.Equal(1f, music.volume);

			Game.Master.EnterStore();
			Host.Frames(3);
			Assert.Equal("store", Game.Scene);
			Assert.False(touch.enabled);
			Game.Master.tiers[0].levels = new List<string> { "cw_flowerboss" };
			Game.Master.PlayNextLevel();
			Host.Seconds(3f);
			Assert.True(touch.enabled);
			Assert.Contains(music.clip, clips.minibossMusic);
			Assert.InRange(music.volume, 0.1f, 0.9f);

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
