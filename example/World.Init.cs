/*
 * The "init" scene: the GameMaster object (kept across scenes) with the catalogue, the stats, the
 * screen fader, the UI animation helper, the event system, the touch controls and the unlocker
 * under its canvas.
 */
using NORTEZA.Helpers;
using RogueAdventure.Cards;
using RogueAdventure.Managers;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		static void RegisterInit()
		{
			Host.RegisterScene("init", () =>
			{
				// One GameObject carries GameMaster, CardMaster, StatsMaster, ScreenFader and
				// UIAnimationHelper, and the scene's other objects here are built under it.
				GameObject master = Make("GameMaster");
				var gameMaster = master.AddComponent<GameMaster>();
				master.AddComponent<CardMaster>();
				master.AddComponent<StatsMaster>();
				master.AddComponent<ScreenFader>();
				master.AddComponent<UIAnimationHelper>();
				// These static prefabs are filled only by CreatePlayerPrefabs, so it must have run
				// before this builder does, or GameMaster gets nulls.
				gameMaster.audioSourcePrefab = AudioSourcePrefab;
				gameMaster.PlayerObject = PlayerPrefab;
				gameMaster.DefaultCharacter = GameMaster.PlayerCharacters.Bob;
				gameMaster.PlayerCharacter_Bob = Bob;
				gameMaster.PlayerCharacter_Spooy = Spoopy;
				gameMaster.PlayerCharacter_Billy = Billy;
				gameMaster.masterMixer = new AudioMixer();
				// Tiers builds a fresh list on each call.
				gameMaster.tiers = Tiers();
				// The event system object starts inactive, and its EventSystem component is added
				// afterwards.
				gameMaster.eventSystemObject = Inactive(Make("EventSystem", master.transform));
				gameMaster.eventSystemObject.AddComponent<EventSystem>();
				gameMaster.touchControllers = Make("TouchControls", master.transform);
				gameMaster.touchButtonInteract = Inactive(Make("TouchInteract", gameMaster.touchControllers.transform));
				// The camera sits 20 units up under GameMaster and carries the "MainCamera" tag,
				// which Camera.main looks up.
				GameObject camera = Make("MainCamera", master.transform, new Vector3(0, 20, 0));
				camera.tag = "MainCamera";
				camera.AddComponent<UnityEngine.Camera>();
				// The camera rig's animator, which a shuttle door sets "LevelComplete" on.
				camera.AddComponent<Animator>();
				// The unlocker is built under an inactive canvas, and its Continue button switches
				// that canvas off again.
				gameMaster.unlocker = Unlocker(Inactive(Make("UnlockerCanvas", master.transform)).transform);
				BuildTouchControls(gameMaster.touchControllers);
				BuildMasterExtras(master, camera);
			});
		}

		/// <summary>
		/// Builds the unlock panel's images, buttons, slider and texts as children of an "Unlocker"
		/// object under the given canvas, and returns its component.
		/// </summary>
		static Unlocker Unlocker(Transform canvas)
		{
			var unlocker = Add<Unlocker>("Unlocker", canvas);
			Transform t = unlocker.transform;
			unlocker.imageBackgroundImage = Ui<Image>("Background", t);
			unlocker.imageBackgroundColor = Ui<Image>("BackgroundColor", t);
			unlocker.cardIconImage = Ui<Image>("CardIcon", t);
			unlocker.imageCardIconBackground = Ui<Image>("CardIconBackground", t);
			unlocker.buttonUnlockAd = Ui<Button>("UnlockAd", t);
			unlocker.buttonUnlockVaccine = Ui<Button>("UnlockVaccine", t);
			unlocker.sliderUnlockVaccine = Ui<Slider>("UnlockSlider", t);
			unlocker.textMeta = Ui<Text>("Meta", t);
			unlocker.textUnlockedInfo = Ui<Text>("UnlockedInfo", t);
			unlocker.textVaccineCollected = Ui<Text>("VaccineCollected", t);
			// The collected-vaccine object is the text's own GameObject, not a separate one.
			unlocker.vaccineCollectedObj = unlocker.textVaccineCollected.gameObject;
			unlocker.buttonContinue = Ui<Button>("UnlockContinue", t);
			unlocker.textContinueButton = Ui<Text>("Label", unlocker.buttonContinue.transform);
			// The listener is added as persistent through the editor-only UnityEventTools, and it
			// hides the whole canvas passed in, not just the unlocker.
			UnityEventTools.AddPersistentListener(unlocker.buttonContinue.onClick, () => canvas.gameObject.SetActive(false));
			return unlocker;
		}
	}
}
