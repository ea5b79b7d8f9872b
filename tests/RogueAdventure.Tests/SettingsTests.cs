/*
 * Tests the pause menu's settings screen the way a player uses it: each test boots a fresh game,
 * opens the screen through Open, then sets slider values and clicks Apply. The checks read the
 * shown text, the engine's screen and quality state, the mixer, PlayerPrefs and the static
 * UISettings events. Handlers on those events are added before the action they should see.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RogueAdventure.Tests
{
	public class SettingsTests
	{
		// The pause menu's settings screen, as a player opens it.
		static UISettings Open()
		{
			// Pause goes first because GameObject.Find only finds active objects, so the Settings
			// button is found only while the pause menu is shown.
			Game.Press("Pause");
			GameObject.Find("Settings").GetComponent<Button>().onClick.Invoke();
			return Object.FindObjectOfType<UISettings>();
		}

		// The screen shows the stored settings; Apply sets resolution, fullscreen, quality
		// and antialiasing and raises the antialiasing event.
		[Fact]
		public void SettingsShowTheStoredValuesAndApplyChangesThem()
		{
			Game.Boot();
			// These are stored before Open so the screen reads them as it opens: antialiasing 1
			// shows "Medium", screenshake 0 shows "OFF" and music 40 shows "40", while the audio
			// volume, never stored, shows "100".
			PlayerPrefs.SetInt("QualitySettingAntiAliasing", 1);
			PlayerPrefs.SetInt("QualitySettingScreenshake", 0);
			PlayerPrefs.SetFloat("QualitySettingMusicVolume", 40f);
			var raised = new List<int>();
			UISettings.OnAntialiasingQualityChanged += raised.Add;
			UISettings settings = Open();

			Assert.Equal("1920 x 1080 @ 60Hz", settings.textResolution.text);
			Assert.Equal("YES", settings.textFullscreen.text);
			Assert.Equal("High", settings.textQuality.text);
			Assert.Equal("Medium", settings.textAntialiasing.text);
			Assert.Equal("OFF", settings.textScreenShake.text);
			Assert.Equal("100", settings.textGameAudioVolume.text);
			Assert.Equal("40", settings.textGameMusicVolume.text);

			// Slider values are option indices, and the text follows each change before Apply:
			// resolution 0 reads "1280 x 720 @ 60Hz" and quality 1 reads "Low".
			settings.sliderResolution.value = 0;
			settings.sliderFullscreen.value = 0;
			settings.sliderQuality.value = 1;
			settings.sliderAntialiasing.value = 3;
			Assert.Equal("1280 x 720 @ 60Hz", settings.textResolution.text);
			Assert.Equal("Low", settings.textQuality.text);
			settings.buttonApply.onClick.Invoke();

			Assert.Equal(1280, Screen.currentResolution.width);
			Assert.Equal(720, Screen.currentResolution.height);
			Assert.False(Screen.fullScreen);
			Assert.Equal(1, QualitySettings.GetQualityLevel());
			Assert.Equal(3, PlayerPrefs.GetInt("QualitySettingAntiAliasing"));
			// Of the raised settings only antialiasing went from 1 to 3, so the event fires once,
			// carrying 3.
			Assert.Equal(new[] { 3 }, raised);
		}

		// Moving a volume slider sets the mixer in decibels and stores the volume, before Apply.
		[Fact]
		public void VolumeSlidersSetTheMixerInDecibelsAndStoreTheVolume()
		{
			Game.Boot();
			UISettings settings = Open();

			settings.sliderGameMusicVolume.value = 50;
			settings.sliderGameAudioVolume.value = 0;

			Assert.True(Game.Master.masterMixer.GetFloat("MusicVolume", out float music));
			// A music slider of 50 out of 100 gives 20 × log10(0.5) ≈ -6.02 dB, and 0 gives the
			// floor of -80.
			Assert.Equal(-6.02f, music, 2);
			Assert.True(Game.Master.masterMixer.GetFloat("GameVolume", out float sfx));
			Assert.Equal(-80f, sfx);
			Assert.Equal(50f, PlayerPrefs.GetFloat("QualitySettingMusicVolume"));
			// The default of 100 makes a key that was never written fail the check instead of
			// reading as 0.
			Assert.Equal(0f, PlayerPrefs.GetFloat("QualitySettingSFXVolume", 100f));
			Assert.Equal("50", settings.textGameMusicVolume.text);
		}

		// Settings applied are read back after a restart with the same save folder.
		[Fact]
		public void AppliedSettingsSurviveARestart()
		{
			Game.Boot();
			UISettings settings = Open();
			settings.sliderGameMusicVolume.value = 30;
			settings.buttonApply.onClick.Invoke();

			// Booting again with the same persistent data path keeps the stored settings, so the
			// reopened screen shows 30.
			Game.Boot(Application.persistentDataPath);
			Assert.Equal("30", Open().textGameMusicVolume.text);
		}

		// Screenshake off is stored, raised, and the camera no longer shakes when the player attacks.
		[Fact]
		public void ScreenshakeOffStopsTheCameraShakingOnAttack()
		{
			Game.Boot();
			Game.Master.Player.inhalerObtained = true;
			Game.Master.EnterHome();
			Host.Seconds(1.5f);
			Transform camera = UnityEngine.Camera.main.transform;
			Vector3 rest = camera.localPosition;
			Game.Press("Attack");
			Assert.NotEqual(rest, camera.localPosition);
			Host.Seconds(1);
			// A baseline first: an attack moves the camera away from rest and it is back after a
			// second.
			Assert.Equal(rest, camera.localPosition);

			var raised = new List<bool>();
			UISettings.OnSettingScreenshakeChanged += raised.Add;
			UISettings settings = Open();
			settings.sliderScreenshake.value = 0;
			Assert.Equal("OFF", settings.textScreenShake.text);
			settings.buttonApply.onClick.Invoke();
			Game.Press("Pause");

			Assert.Equal(0, PlayerPrefs.GetInt("QualitySettingScreenshake", 1));
			Assert.Equal(new[] { false }, raised);
			Host.Seconds(1);
			Game.Press("Attack");
			Host.Frames(3);
			Assert.Equal(rest, camera.localPosition);
		}

		// Applying what is already set changes and raises nothing.
		[Fact]
		public void ApplyWithUnchangedSettingsRaisesNothing()
		{
			Game.Boot();
			int raised = 0;
			UISettings.OnAntialiasingQualityChanged += level => raised++;
			UISettings.OnSettingScreenshakeChanged += on => raised++;

			Open().buttonApply.onClick.Invoke();

			Assert.Equal(0, raised);
			// A default of -1 shows that Apply wrote neither key, while quality 3 and fullscreen
			// stay as booted.
			Assert.Equal(-1, PlayerPrefs.GetInt("QualitySettingAntiAliasing", -1));
			Assert.Equal(-1, PlayerPrefs.GetInt("QualitySettingScreenshake", -1));
			Assert.Equal(3, QualitySettings.GetQualityLevel());
			Assert.True(Screen.fullScreen);
		}
	}
}
