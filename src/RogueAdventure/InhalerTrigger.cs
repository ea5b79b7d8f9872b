/*
 * Keeps an inhaler pickup in step with the persistent player flag. When the flag is already set on
 * load, it turns on the exit door effect and scene-entry trigger and hides the pickup. When the
 * player touches the pickup, it sets the flag and shows the player's weapon.
 */
using UnityEngine;
using NORTEZA.Helpers;
using RogueAdventure.Objects;

namespace RogueAdventure
{
    public class InhalerTrigger : MonoBehaviour
    {
        public GameObject effectDoor;
        public Collider enterStartSceneTrigger;
        public GameObject pickableObject;

        void Awake()
        {
            if (Singleton<GameMaster>.Instance.Player.inhalerObtained)
            {
                effectDoor.gameObject.SetActive(true);
                enterStartSceneTrigger.enabled = true;
                pickableObject.gameObject.SetActive(false);
                // Disables this component once the scene reflects an inhaler that was already
                // obtained.
                enabled = false;
            }
        }

        void OnTriggerEnter(Collider col)
        {
            if (col.tag == "Player")
            {
                Singleton<GameMaster>.Instance.Player.inhalerObtained = true;
                col.GetComponent<PlayerCharacter>().SetPlayerWeaponVisibility(true);
            }
        }
    }
}
