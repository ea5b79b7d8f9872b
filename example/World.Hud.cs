/*
 * The "hud" scene, loaded beside the others: the top bar, the respawn and unlock windows, the
 * power row with its reload slider, the reload radial and the pause menu.
 */
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		/// <summary>
		/// Only registers the "hud" builder with Host; no HUD object exists until that builder is
		/// run.
		/// </summary>
		static void RegisterHud()
		{
			Host.RegisterScene("hud", () =>
			{
				var hud = Ui<UIHUDCanvas>("HUD", null);
				// The Canvas goes on the HUD root so every Text, Image, Button and Slider below
				// has a canvas ancestor, which Unity UI needs before it draws them.
				hud.gameObject.AddComponent<Canvas>();
				Transform t = hud.transform;
				// The black background is created inactive, and only its RectTransform is kept on
				// the HUD.
				hud.blackBackground = Inactive(Rect("BlackBackground", t).gameObject).GetComponent<RectTransform>();

				hud.rtTopHUD = Rect("TopHUD", t);
				// Each panel gets a hidden and a visible position: the top bar hides 200 units up,
				// the respawn and unlock windows 1000 units down, and all three show at zero.
				hud.topHUDHiddenPosition = new Vector2(0, 200);
				hud.topHUDVisiblePosition = Vector2.zero;
				hud.currentRechargeText = Ui<Text>("Recharge", hud.rtTopHUD);
				hud.currentHealth = Ui<Text>("Health", hud.rtTopHUD);
				// The experience field takes the text named "Vaccine", just as the experience
				// tracker below is the object named "VaccineTracker".
				hud.currentExperience = Ui<Text>("Vaccine", hud.rtTopHUD);

				hud.rtRespawnWindow = Rect("RespawnWindow", t);
				hud.respawnHiddenPosition = new Vector2(0, -1000);
				hud.respawnVisiblePosition = Vector2.zero;
				hud.respawnWindowSliderExperience = Ui<Slider>("RespawnSlider", hud.rtRespawnWindow);
				hud.respawnWindowSliderTarget = Rect("RespawnSliderTarget", hud.rtRespawnWindow);
				hud.respawnWindowButtonRespawn = Ui<Button>("Respawn", hud.rtRespawnWindow);
				hud.respawnWindowButtonReturnHome = Ui<Button>("ReturnHome", hud.rtRespawnWindow);
				hud.respawnVaccineIcon = Ui<Image>("RespawnVaccineIcon", hud.rtRespawnWindow);
				hud.textRespawnCost = Ui<Text>("RespawnCost", hud.rtRespawnWindow);
				hud.gameObjectAdRespawn = Rect("AdRespawn", hud.rtRespawnWindow).gameObject;

				hud.rtItemUnlockWindow = Rect("UnlockWindow", t);
				hud.itemUnlockHiddenPosition = new Vector2(0, -1000);
				hud.itemUnlockVisiblePosition = Vector2.zero;
				hud.textUnlockTitle = Ui<Text>("UnlockTitle", hud.rtItemUnlockWindow);
				hud.textUnlockItemName = Ui<Text>("UnlockName", hud.rtItemUnlockWindow);
				hud.textUnlockItemDescription = Ui<Text>("UnlockDescription", hud.rtItemUnlockWindow);
				hud.imageUnlockItemIcon = Ui<Image>("UnlockIcon", hud.rtItemUnlockWindow);
				hud.buttonUnlockContinue = Ui<Button>("CharacterUnlockContinue", hud.rtItemUnlockWindow);

				// The effect rect and the three trackers hang from the HUD root, not from the top
				// bar, so moving the top bar does not carry them along.
				hud.rtEffects = Rect("Effects", t);
				hud.rtExperienceEffectTracker = Rect("VaccineTracker", t);
				hud.rtRechargeEffectTracker = Rect("RechargeTracker", t);
				hud.rtHealthEffectTracker = Rect("HealthTracker", t);
				hud.iconBilly = new Sprite { name = "Billy" };
				hud.iconSpoopy = new Sprite { name = "Spoopy" };

				var power = Ui<UIHUDPowerCapcity>("PowerCapacity", hud.rtTopHUD);
				power.gameObject.AddComponent<Animator>();
				// The power row's animation target is its own RectTransform, the same object that
				// holds the Animator added just above.
				power.powerAnimationTrans = power.GetComponent<RectTransform>();
				power.powerHolder = Rect("PowerHolder", power.transform);
				power.powerObject = Host.Prefab(() => Ui<Image>("Power", null).gameObject);
				power.sliderReload = Ui<Slider>("ReloadSlider", power.transform);
				// The reload slider here and the radial's image below both start inactive.
				power.sliderReload.gameObject.SetActive(false);
				power.powerColorAvailable = Color.white;
				power.powerColorUsed = Color.black;

				var radial = Ui<UIPlayerReloadingSlider>("ReloadRadial", t);
				radial.imageReload = Ui<Image>("ReloadImage", radial.transform);
				radial.imageReload.gameObject.SetActive(false);

				var menu = Ui<UIMenuCanvas>("Menu", t);
				menu.menuPanel = Rect("MenuPanel", menu.transform);
				menu.rtMainMenu = Rect("MainMenu", menu.menuPanel);
				menu.buttonResume = Ui<Button>("Resume", menu.rtMainMenu);
				menu.buttonRespawn = Ui<Button>("MenuRespawn", menu.rtMainMenu);
				menu.buttonEndjourney = Ui<Button>("EndJourney", menu.rtMainMenu);
				menu.buttonExit = Ui<Button>("Exit", menu.rtMainMenu);
				menu.firstSelected = menu.buttonResume.gameObject;
				var mainMenu = menu.rtMainMenu.gameObject.AddComponent<UIMainMenu>();
				// The Respawn button is shared: both the menu and the UIMainMenu on the main-menu
				// rect reference it, and its child "Label" text goes to UIMainMenu.
				mainMenu.buttonRespawn = menu.buttonRespawn;
				mainMenu.textRespawnButton = Ui<Text>("Label", menu.buttonRespawn.transform);
				var items = menu.menuPanel.gameObject.AddComponent<PauseScreenItems>();
				items.lockedSprite = new Sprite { name = "Locked" };
				items.colorNormal = Color.white;
				items.colorLocked = Color.black;
				// Eight item slots, named "Item0" to "Item7", each a rect on the menu panel with a
				// child "Icon" image; the array length alone sets how many are made.
				items.items = new RectTransform[8];
				for (int i = 0; i < items.items.Length; i++)
				{
					items.items[i] = Rect("Item" + i, menu.menuPanel);
					Ui<Image>("Icon", items.items[i]);
				}
				// The panel is switched off only after all its children and components are
				// attached, so the pause menu starts hidden.
				menu.menuPanel.gameObject.SetActive(false);
				BuildSettings(t);
			});
		}
	}
}
