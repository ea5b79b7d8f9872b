/*
 * While the player stands inside this trigger, the interact button is shown and the character
 * system is set up to switch to characterToChange. Leaving the trigger hides the button and turns
 * switching off again.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure
{
    public class HomeChangeCharacterTrigger : MonoBehaviour
    {
        public ChangeCharacterSystem changeCharacterSystem;
        public GameMaster.PlayerCharacters characterToChange;

        void OnTriggerEnter(Collider col)
        {
            // Only colliders tagged Player react.
            if (col.tag == "Player")
            {
                GameMaster.Instance.touchButtonInteract.SetActive(true);

                changeCharacterSystem.SetActiveCharacter(characterToChange);
                changeCharacterSystem.SetCanChangeCharacter(true);
            }
        }

        void OnTriggerExit(Collider col)
        {
            if (col.tag == "Player")
            {
                GameMaster.Instance.touchButtonInteract.SetActive(false);
                changeCharacterSystem.SetCanChangeCharacter(false);
            }
        }
    }
}
