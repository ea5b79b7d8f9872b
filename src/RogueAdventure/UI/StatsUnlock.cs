/*
 * Fills one unlocked-card entry on the summary screen. The card's price tier picks the badge
 * colour and label, and the card supplies the icon, title and description.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class StatsUnlock : MonoBehaviour
    {
        public Image imageTierBackground;
        public Text textTier;

        public Image imageIcon;
        public Text textTitle;
        public Text textDesc;

        public Color colorTierGift;
        public Color colorTierCommon;
        public Color colorTierRare;
        public Color colorTierEpic;

        public void SetContent(Cards.Card card)
        {
            switch (card.GetPriceTier())
            {
                case Cards.Card.CardPriceTier.Common:
                    imageTierBackground.color = colorTierCommon;
                    textTier.text = "COMMON";
                    break;
                case Cards.Card.CardPriceTier.Rare:
                    imageTierBackground.color = colorTierRare;
                    textTier.text = "RARE";
                    break;
                case Cards.Card.CardPriceTier.Epic:
                    imageTierBackground.color = colorTierEpic;
                    textTier.text = "EPIC";
                    break;
                case Cards.Card.CardPriceTier.Gift:
                    imageTierBackground.color = colorTierGift;
                    textTier.text = "GIFT";
                    break;
                // An unlisted tier leaves the badge colour and label as they already were.
                default:
                    break;
            }

            // Icon and texts are set for every card, whatever its tier.
            imageIcon.sprite = card.icon;
            textTitle.text = card.name;
            textDesc.text = card.description;
        }
    }
}
