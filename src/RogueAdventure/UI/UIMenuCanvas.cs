/*
 * Drives the pause menu from game-state changes and wires its buttons to GameMaster actions. While
 * enabled, it listens to GameMaster.OnGameStateChanged: entering Paused shows the panel, resets it
 * to the main menu and moves controller focus to firstSelected, and entering Running hides it. The
 * button handlers close the panel and unpause before acting, so gameplay resumes before a restart,
 * a new game or a respawn. Respawn also spends vaccines on the session, and its price rises each
 * time it is used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Helpers = NORTEZA.Helpers;

namespace RogueAdventure.UI
{ 
    public class UIMenuCanvas : MonoBehaviour
    {
        public RectTransform menuPanel;
        public Button buttonResume;
        public Button buttonRespawn;
        public Button buttonEndjourney;
        public Button buttonExit;
        public GameObject firstSelected;
        public RectTransform rtMainMenu;
        /// <summary>
        /// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled or destroyed
        /// menu from receiving state changes.
        /// </summary>
        private void OnEnable()
        {
            GameMaster.OnGameStateChanged += HandleGameStateChange;
        }
        private void OnDisable()
        {
            GameMaster.OnGameStateChanged -= HandleGameStateChange;
        }

        void Awake()
        {
            // Clearing first leaves each button with exactly one handler, dropping any listeners
            // assigned in the inspector.
            buttonResume.onClick.RemoveAllListeners();
            buttonResume.onClick.AddListener(() =>
            {
                menuPanel.gameObject.SetActive(false);
                Helpers.Singleton<GameMaster>.Instance.TogglePause(false);
            });
            buttonRespawn.onClick.RemoveAllListeners();
            buttonRespawn.onClick.AddListener(() =>
            {
                // Respawn works only when the collected vaccines cover the current cost; otherwise
                // the click does nothing and the menu stays open.
                if(Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineCollected >= Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.RespawnCost)
                {
                    menuPanel.gameObject.SetActive(false);
                    Helpers.Singleton<GameMaster>.Instance.TogglePause(false);
                    // The vaccines are deducted at the current cost before the cost is raised, so
                    // the next respawn is the one that pays the higher price.
                    Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.RemoveVaccine(Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.RespawnCost);
                    Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.IncreaseRespawnCost();
                    Helpers.Singleton<GameMaster>.Instance.RestartLevel();
                }

            });
            buttonEndjourney.onClick.RemoveAllListeners();
            buttonEndjourney.onClick.AddListener(() =>
            {
                menuPanel.gameObject.SetActive(false);
                Helpers.Singleton<GameMaster>.Instance.TogglePause(false);
                Helpers.Singleton<GameMaster>.Instance.StartNewGame();
            });
            buttonExit.onClick.RemoveAllListeners();
            buttonExit.onClick.AddListener(() =>
            {
                Application.Quit();
            });
        }

        private void HandleGameStateChange(GameMaster.GameState newGameState)
        {
            switch (newGameState)
            {
                case GameMaster.GameState.Running:
                    // The activeSelf checks stop a repeated state notification from toggling the
                    // panel again.
                    if (menuPanel.gameObject.activeSelf)
                    {
                        menuPanel.gameObject.SetActive(false);
                    }
                    break;
                case GameMaster.GameState.Paused:
                    if (!menuPanel.gameObject.activeSelf)
                    {
                        menuPanel.gameObject.SetActive(true);
                        // The main menu sub-panel is reactivated so that a pause always opens on
                        // the main menu, even if another sub-screen was left open.
                        rtMainMenu.gameObject.SetActive(true);
                        if(EventSystem.current != null)
                        {
                            // Clearing the selection first matters because SetSelectedGameObject
                            // ignores a request for the object that is already selected. With this
                            // step, firstSelected receives a fresh select event and highlight.
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(firstSelected);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        private void HandleControlMapperScreenClosed()
        {
            // Restores the main menu and focus after the control-mapping screen closes, without
            // the null-selection step.
            rtMainMenu.gameObject.SetActive(true);
            if (EventSystem.current != null)
            {
                 EventSystem.current.SetSelectedGameObject(firstSelected);
            }
        }
    }

}
