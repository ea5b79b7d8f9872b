/*
 * Each time the pause menu is enabled, it disables the respawn button in a fixed list of scenes
 * and enables it everywhere else. It also refreshes the button label with the current session's
 * respawn cost.
 */
using RogueAdventure;
using NORTEZA;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace RogueAdventure
{
    public class UIMainMenu : MonoBehaviour
    {
        public Button buttonRespawn;
        public Text textRespawnButton;

        private void OnEnable()
        {
            switch (SceneManager.GetActiveScene().name)
            {
                case "init":
                case "home_inside":
                case "home_inside_outro":
                case "home_yard":
                case "cw_peanutboss":
                case "store":
                case "outro":
                    buttonRespawn.interactable = false;
                    break;
                default:
                    buttonRespawn.interactable = true;
                    break;
            }

            // The label is rebuilt on every enable, so a cost that changed during the session
            // shows the next time the menu opens.
            textRespawnButton.text = "RESPAWN (Cost: " + NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.RespawnCost + ")";
        }
    }
}
