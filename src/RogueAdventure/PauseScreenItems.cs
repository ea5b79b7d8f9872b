/*
 * Fills the pause screen's item slots from CardMaster's cards each time the panel is enabled.
 * Unlocked cards come first, slots with no card show the locked look, and all slots are hidden
 * when there are no cards.
 */
using UnityEngine;
using System.Linq;
using RogueAdventure.Cards;
using UnityEngine.UI;

namespace RogueAdventure
{
	public class PauseScreenItems : MonoBehaviour
    {
        public Sprite lockedSprite;
        public Color colorNormal;
        public Color colorLocked;

        public RectTransform[] items;

		private void OnEnable()
        {
            if (items != null)
            {
                // OrderBy puts false before true, so unlocked cards lead; because the sort is
                // stable, cards of equal lock state keep CardMaster's order.
                var sortedCards = CardMaster.Instance.AllCards.OrderBy(x => x.IsLocked).ToList();
                bool hasNoCards = !(sortedCards != null && sortedCards.Count > 0);
                Card card;
                
                for (int i = 0; i < items.Length; i++)
                {
                    if (hasNoCards)
                    {
                        items[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        // Slots past the end of the card list get a null card and the locked look.
                        card = sortedCards.Count > i ? sortedCards[i] : null;
                        if (card != null)
                        {
                            // The icon Image is expected on the slot's first child.
                            var img = items[i].GetChild(0).GetComponent<Image>();
                            img.sprite = card.IsLocked ? lockedSprite : card.icon;
                            img.color = card.IsLocked ? colorLocked : colorNormal;
                        }
                        else
                        {
                            var img = items[i].GetChild(0).GetComponent<Image>();
                            img.sprite = lockedSprite;
                            img.color = colorLocked;
                        }

                        // Re-shows slots that an earlier pass with no cards hid.
                        if (items[i].gameObject.activeSelf == false)
                        {
                            items[i].gameObject.SetActive(true);
                        }

                    }

                }
            }
		}
	}
}
