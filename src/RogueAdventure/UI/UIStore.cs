/*
 * The store between levels: offers three random not-activated unlocked cards on its store cards,
 * each with its tier and its price on the select button. Selecting one whose price the collected
 * vaccine covers pays for it, activates it and plays the next level; a dearer one is refused.
 * Continue plays the next level without buying; Refresh (after a rewarded video) rolls a new offer.
 */
using System.Collections.Generic;
using NORTEZA.Helpers;
using RogueAdventure.Cards;
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class UIStore : MonoBehaviour
    {
        public UIItemStoreCard[] storeCards;
        public Button buttonContinue;

        private void Start()
        {
            buttonContinue.onClick.AddListener(() =>
            {
                Singleton<GameMaster>.Instance.PlayNextLevel();
            });

            Refresh();
        }

        public void Refresh()
        {
            List<Card> cards = CardMaster.Instance.GetRandomNotActivatedNotLockedCards(storeCards.Length);
            string offer = "Store:";

            for (int i = 0; i < storeCards.Length; i++)
            {
                Card card = cards[i];
                UIItemStoreCard storeCard = storeCards[i];

                storeCard.myCard = card;
                storeCard.SetTier();
                storeCard.textTitle.text = card.name;
                storeCard.textDescription.text = card.description;
                storeCard.imageIcon.sprite = card.icon;
                storeCard.textButton.text = card.GetPriceString();

                storeCard.buttonSelect.onClick.RemoveAllListeners();
                storeCard.buttonSelect.onClick.AddListener(() =>
                {
                    Buy(card);
                });

                offer += " " + storeCard.buttonSelect.name + "=" + card.name + " (" + card.GetPriceString() + ")";
            }

            Debug.Log(offer);
        }

        private void Buy(Card card)
        {
            SessionAttributes session = Singleton<GameMaster>.Instance.CurrentSessionAttributes;

            if (card.GetPrice() > session.VaccineCollected)
            {
                return;
            }

            session.RemoveVaccine(card.GetPrice());
            card.ActivateCard();

            Singleton<GameMaster>.Instance.PlayNextLevel();
        }
    }
}
