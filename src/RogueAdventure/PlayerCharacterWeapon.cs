/*
 * Marks a character model's weapon, exposing the transform PlayerCharacter activates or
 * deactivates to show or hide it.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class PlayerCharacterWeapon : MonoBehaviour
    {
        public Transform weaponHolder;
    }
}
