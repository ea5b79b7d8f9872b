/*
 * Store card that colours its tier badge and writes the tier label from the price tier of the
 * assigned card. SetTier reads myCard, so the card must be set before it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using RogueAdventure.Cards;

namespace RogueAdventure.UI
{
    public class UIItemStoreCard : MonoBehaviour
    {
        [Header("TierImages")]
        public Image imageTier;
        public Text textTier;
        public Color colorTierGift;
        public Color colorTierCommon;
        public Color colorTierRare;
        public Color colorTierEpic;
        public Color colorTierLegendary;

        public Text textTitle;
        public Text textDescription;
        public Image imageIcon;

        public Button buttonSelect;
        public Text textButton;

        public Card myCard;

        /// <summary>
        /// Only the badge colour and the tier text change here; the title, description, icon and
        /// button are left as they are.
        /// </summary>
        public void SetTier()
        {
            switch (myCard.GetPriceTier())
            {
                case Card.CardPriceTier.Common:
                // The default case shares the Common branch, so any tier value not listed here
                // shows as COMMON with the common colour.
                default:
                    imageTier.color = colorTierCommon;
                    textTier.text = "COMMON";
                    break;
                case Card.CardPriceTier.Rare:
                    imageTier.color = colorTierRare;
                    textTier.text = "RARE";
                    break;
                case Card.CardPriceTier.Epic:
                    imageTier.color = colorTierEpic;
                    textTier.text = "EPIC";
                    break;
                case Card.CardPriceTier.Legendary:
                    imageTier.color = colorTierLegendary;
                    textTier.text = "LEGENDARY";
                    break;
                case Card.CardPriceTier.Gift:
                    imageTier.color = colorTierGift;
                    textTier.text = "GIFT";
                    break;
            }
        }
    }
}
