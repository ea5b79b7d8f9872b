/*
 * Controls the in-game HUD canvas: a top bar for recharge, health and collected vaccine, a respawn
 * window, and an unlock window for new characters. Each panel is shown or hidden by moving its
 * RectTransform between a hidden and a visible anchored position, either instantly or through
 * UIAnimationHelper. Health and recharge text update through static events subscribed in OnEnable,
 * while the vaccine count is polled every frame. The unlock window pauses the game through
 * Time.timeScale until its continue button is pressed. The respawn window chains slide, slider and
 * scale animations before enabling its buttons.
 */
using NORTEZA;
using NORTEZA.Helpers;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using static RogueAdventure.GameMaster;

namespace RogueAdventure.UI
{
    public class UIHUDCanvas : Singleton<UIHUDCanvas>
    {

        /// <summary>
        /// Raised by ShowHUD each time the bar starts sliding in from hidden.
        /// </summary>
        public static event Action OnHUDLoaded;

        public RectTransform blackBackground;

        [Header("MainTOPHUD")]
        public RectTransform rtTopHUD = null;
        public Vector2 topHUDHiddenPosition;
        public Vector2 topHUDVisiblePosition;
        public Text currentRechargeText;
        public Text currentHealth;
        public Text currentExperience;
       

        [Space]
        [Header("RespawnWindow")]
        public RectTransform rtRespawnWindow = null;
        public Vector2 respawnHiddenPosition;
        public Vector2 respawnVisiblePosition;
        public Slider respawnWindowSliderExperience = null;
        public RectTransform respawnWindowSliderTarget = null;
        public Button respawnWindowButtonRespawn = null;
        public Button respawnWindowButtonReturnHome = null;
        public Image respawnVaccineIcon = null;
        public Text textRespawnCost = null;
        public GameObject gameObjectAdRespawn = null;

        [Space]
        [Header("ItemUnlockWindow")]
        public RectTransform rtItemUnlockWindow = null;
        public Vector2 itemUnlockHiddenPosition;
        public Vector2 itemUnlockVisiblePosition;
        public Text textUnlockTitle = null;
        public Text textUnlockItemName = null;
        public Text textUnlockItemDescription = null;
        public Image imageUnlockItemIcon = null;
        public Button buttonUnlockContinue = null;

        [Header("Effects")]
        [Space]
        public RectTransform rtEffects;
        public RectTransform rtExperienceEffectTracker;
        public RectTransform rtRechargeEffectTracker;
        public RectTransform rtHealthEffectTracker;

        [Space]
        [Header("CharacterIcons")]
        public Sprite iconBilly;
        public Sprite iconSpoopy;

        /// <summary>
        /// Holds the requested state, which is set as soon as an animation starts rather than when
        /// it ends.
        /// </summary>
        private bool m_HUDVisible = false;


        /// <summary>
        /// Snaps every panel to its hidden position without animation, so the first ShowHUD or
        /// window call slides in from off-screen.
        /// </summary>
        private void Start()
        {
            this.SetHUDVisibility(false);

           
            this.SetRespawnWindowHidden();

            this.SetItemUnlockedWindowHidden();
        }              

        /// <summary>
        /// Every subscription here is removed in OnDisable, so the static events never call into a
        /// disabled or destroyed canvas.
        /// </summary>
        private void OnEnable()
        {
            SessionAttributes.OnHealthChanged += HandleHealthChange;

            PlayerAttack.OnPowerCapacityChanged += HandlePowerCapacityChange;

            GameMaster.OnCharacterUnlocked += HandleCharacterUnlocking;
        }

        private void HandlePowerCapacityChange(int currentRecharge, int maxRecharge)
        {
            // A count of 0 reads RELOADING; otherwise 3 of 6, for example, shows 3/6.
            if (currentRecharge == 0)
            {
                currentRechargeText.text = string.Format("{0}", "RELOADING");
            }
            else
            {
                currentRechargeText.text = string.Format("{0}/{1}", currentRecharge, maxRecharge);
            }
        }

        private void OnDisable()
        {
            SessionAttributes.OnHealthChanged -= HandleHealthChange;

            PlayerAttack.OnPowerCapacityChanged -= HandlePowerCapacityChange;
            GameMaster.OnCharacterUnlocked -= HandleCharacterUnlocking;
        }

        private void Update()
        {
            // Both checks let the HUD run before a GameMaster or session exists; the text then
            // keeps its last value.
            if(Singleton<GameMaster>.Instance != null)
            {
                if(Singleton<GameMaster>.Instance.CurrentSessionAttributes != null)
                {
                    currentExperience.text = Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineCollected.ToString();
                }
            }
        }

        /// <summary>
        /// Moves the bar instantly and raises no event, unlike ShowHUD.
        /// </summary>
        public void SetHUDVisibility(bool isVisible)
        {
            if (isVisible)
            {
                this.rtTopHUD.anchoredPosition = topHUDVisiblePosition;

            }
            else
            {
                this.rtTopHUD.anchoredPosition = topHUDHiddenPosition;
            }

            m_HUDVisible = isVisible;
        }

        public void ShowHUD()
        {
            // Returning early stops a second call from replaying the slide or raising OnHUDLoaded
            // again.
            if (m_HUDVisible) {
                return;
            }

            Singleton<UIAnimationHelper>.Instance.AnimateUIElementPosition(rtTopHUD, topHUDHiddenPosition, topHUDVisiblePosition, 1.0f, null);

            if(OnHUDLoaded != null)
            {
                OnHUDLoaded.Invoke();
            }

            m_HUDVisible = true;
        }

        public void HideHUD()
        {
            if (!m_HUDVisible) {
                return;
            }
            // Skips when already hidden, matching the guard in ShowHUD.
            Singleton<UIAnimationHelper>.Instance.AnimateUIElementPosition(rtTopHUD, topHUDVisiblePosition, topHUDHiddenPosition, 1.0f, null);
            m_HUDVisible = false;
        }

        private void HandleCharacterUnlocking(PlayerCharacters unlockedCharacter)
        {
            string elementName;
            Sprite icon;
            string description;

            switch (unlockedCharacter)
            {

                // EMPTY, Bob and any unlisted value fall through to an "Empty" entry with Billy's
                // icon and no description.
                case PlayerCharacters.EMPTY:
                case PlayerCharacters.Bob:
                default:
                    elementName = "Empty";
                    icon = iconBilly;
                    description = string.Empty;
                    break;
                case PlayerCharacters.Spoopy:
                    elementName = "Spoopy";
                    icon = iconSpoopy;
                    description = "One of Bobs best friends!";
                    break;
                case PlayerCharacters.Billy:
                    elementName = "Billy";
                    icon = iconBilly;
                    description = "One of Bobs best friends!";
                    break;

            }

            this.ShowUnlockWindow("New character unlocked!", elementName, description, icon);
        }

        private void ShowUnlockWindow(string title, string name,string info, Sprite icon)
        {
            // Setting the time scale to zero pauses the game while the window is open; only the
            // continue button restores it.
            Time.timeScale = 0.0f;
            blackBackground.gameObject.SetActive(true);

            this.textUnlockTitle.text = title;
            textUnlockItemName.text = name;
            textUnlockItemDescription.text = info;
            imageUnlockItemIcon.sprite = icon;

            // Clearing first keeps listeners from piling up when the window is shown more than
            // once.
            buttonUnlockContinue.onClick.RemoveAllListeners();
            buttonUnlockContinue.onClick.AddListener(() =>
            {
                // Disabling the button at once stops a second click from running the handler again
                // while the window slides out.
                buttonUnlockContinue.interactable = false;
                Time.timeScale = 1.0f;
                this.HideUnlockWindow();
                blackBackground.gameObject.SetActive(false);
            });

            buttonUnlockContinue.interactable = true;

            Singleton<UIAnimationHelper>.Instance.AnimateUIElementPosition(rtItemUnlockWindow, itemUnlockHiddenPosition, itemUnlockVisiblePosition, 0.75f, null);

            // Selecting the button lets keyboard or gamepad players confirm without a pointer.
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(buttonUnlockContinue.gameObject);
            }

        }

        public void HideUnlockWindow()
        {
            Singleton<UIAnimationHelper>.Instance.AnimateUIElementPosition(rtItemUnlockWindow, itemUnlockVisiblePosition, itemUnlockHiddenPosition, 0.75f, null);
        }

        public void ShowRespawnWindow()
        {
            // Both buttons and the ad option stay off until the animations below finish, so the
            // player cannot act mid-animation.
            gameObjectAdRespawn.SetActive(false);
            this.respawnWindowButtonRespawn.interactable = false;
            this.respawnWindowButtonReturnHome.interactable = false;

            int respawnCost = Singleton<GameMaster>.Instance.CurrentSessionAttributes.RespawnCost;
            textRespawnCost.text = respawnCost.ToString();
            respawnWindowSliderExperience.maxValue = respawnCost;

            Singleton<UIAnimationHelper>.Instance.AnimateUIElementPosition(rtRespawnWindow, respawnHiddenPosition, respawnVisiblePosition, 0.75f, () =>
            {

                // The slider fills only up to the cost: with a cost of 50, 30 collected fills it
                // to 30, while 80 collected stops it at 50.
                int targetValue = Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineCollected < respawnCost ? Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineCollected : respawnCost;

                Singleton<UIAnimationHelper>.Instance.AnimateUISliderValue(respawnWindowSliderExperience, 0, targetValue, 0.01f, () =>
				{

					this.respawnWindowButtonReturnHome.interactable = true;

					// Only a full slider pops the vaccine icon from 1.5x scale back to normal and
					// then enables and selects Respawn; otherwise Return Home gets the selection.
					if (targetValue == respawnCost)
					{
						Singleton<UIAnimationHelper>.Instance.AnimateUIElementScale(respawnVaccineIcon.rectTransform, Vector2.one * 1.5f, Vector2.one, 0.3f, () =>
																							   {
																								   this.respawnWindowButtonRespawn.interactable = true;

																								   if (EventSystem.current != null)
																								   {
																									   EventSystem.current.SetSelectedGameObject(respawnWindowButtonRespawn.gameObject);
																								   }
																							   });

					}else if (EventSystem.current != null)
					{
						EventSystem.current.SetSelectedGameObject(respawnWindowButtonReturnHome.gameObject);
					}

					// Runs in both cases, right after the slider finishes and before the icon
					// animation ends.
					gameObjectAdRespawn.SetActive(true);

				});
             

            });

        }

        public void HideRespawnWindow()
        {
            Singleton<UIAnimationHelper>.Instance.AnimateUIElementPosition(rtRespawnWindow, respawnVisiblePosition, respawnHiddenPosition, 0.75f, null);
        }

        private void SetHUDToVisible() {

        }

        private void SetHUDToHidden()
        {

        }

        private void SetItemUnlockedWindowHidden() {
            this.rtItemUnlockWindow.anchoredPosition = this.itemUnlockHiddenPosition;
        } 

        private void SetItemUnlockWindowVisible() {
            this.rtItemUnlockWindow.anchoredPosition = this.itemUnlockVisiblePosition;
        }

        private void SetRespawnWindowHidden() {
            this.rtRespawnWindow.anchoredPosition = this.respawnHiddenPosition;
        }

        private void SetRespawnWindowVisible()
        {
            this.rtRespawnWindow.anchoredPosition = this.respawnVisiblePosition;
        }

        /// <summary>
        /// All health paths end in AnimateHealthEffect, which only writes the number into the
        /// health text.
        /// </summary>
        public void InitHealth(int currentHealth) {
            this.AnimateHealthEffect(currentHealth);
        }

        private void HandleHealthDecrease(int currentHealth) {
            this.AnimateHealthEffect(currentHealth);
        }

        private void HandleHealthChange(int currentHealth)
        {
            this.AnimateHealthEffect(currentHealth);
        }

        private void AnimateHealthEffect(int currentHealth) {
            this.currentHealth.text = currentHealth.ToString();
		}

    }
}
