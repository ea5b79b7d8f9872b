/*
 * Holds the icon, name label, select button and WorldTier for one world entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class UIWorldItem : MonoBehaviour
    {
        public Image imageIcon;
        public Text textName;
        public Button buttonSelect;
        public WorldTier myWorld;


    }
}
