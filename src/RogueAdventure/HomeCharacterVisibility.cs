/*
 * Hides the home-scene figure of the currently selected character and shows the other two. It
 * applies the current choice in Awake and again whenever GameMaster raises
 * OnPlayerCharacterChanged. It unsubscribes when disabled.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure
{
    public class HomeCharacterVisibility : MonoBehaviour
    {
        public GameObject Bob;
        public GameObject Spoopy;
        public GameObject Billy;

        void OnEnable()
        {
            GameMaster.OnPlayerCharacterChanged += SetCharacterVisibility;
        }

        void OnDisable()
        {
            GameMaster.OnPlayerCharacterChanged -= SetCharacterVisibility;
        }

        void Awake()
        {
            SetCharacterVisibility(GameMaster.Instance.CurrentPlayerCharacter);
        }

        void SetCharacterVisibility(GameMaster.PlayerCharacters selectedCharacter)
        {
            // All three are shown first, so the figure hidden for the previous character
            // reappears.
            Bob.SetActive(true);
            Spoopy.SetActive(true);
            Billy.SetActive(true);

            switch (selectedCharacter)
            {
                // With no character selected, all three stay visible.
                case GameMaster.PlayerCharacters.EMPTY:
                    break;
                case GameMaster.PlayerCharacters.Bob:
                    Bob.SetActive(false);
                    break;
                case GameMaster.PlayerCharacters.Spoopy:
                    Spoopy.SetActive(false);
                    break;
                case GameMaster.PlayerCharacters.Billy:
                    Billy.SetActive(false);
                    break;
            }
        }
        
    }
}
