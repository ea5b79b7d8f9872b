/*
 * Item-drop variant that writes the title into its own item-name text and always assigns the icon,
 * even when it is null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class UIInteractionPanelItemDrop : UIInteractionPanel
    {
        public Text textItemName;

        public override void SetupPanel(string title, string info, Sprite icon)
        {
            textItemName.text = title;
            textBottomInfo.text = info;
            imageIcon.sprite = icon;
        }
    }
}
