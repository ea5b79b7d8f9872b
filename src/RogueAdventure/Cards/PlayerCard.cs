/*
 * Base of the card components on the player object. Each names its card type. When that card is
 * active as the player starts, or is activated while the player lives, the component runs
 * OnCardInitialization (once per run, until the card is reset) and then OnCardActivation, and
 * raises OnCardActivated. A type the catalogue leaves out has no card, so its component stays idle.
 */
using System;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public abstract class PlayerCard : MonoBehaviour
    {
        public static event Action<Card.CardType> OnCardActivated;

        protected Card m_MyCard;

        public Card.CardType GetCardType()
        {
            return DoGetCardType();
        }

        protected abstract Card.CardType DoGetCardType();

        private void Awake()
        {
            m_MyCard = CardMaster.Instance.GetCard(DoGetCardType());
        }

        private void OnEnable()
        {
            Card.OnCardActivated += HandleCardActivated;
        }

        protected virtual void OnDisable()
        {
            Card.OnCardActivated -= HandleCardActivated;
        }

        private void Start()
        {
            if (m_MyCard != null && m_MyCard.IsActivated)
            {
                ActivateCard();
            }
        }

        protected virtual void OnCardInitialization()
        {
            m_MyCard.Initialize();
        }

        protected virtual void OnCardActivation()
        {
        }

        private void HandleCardActivated(Card card)
        {
            if (m_MyCard != null && card == m_MyCard)
            {
                ActivateCard();
            }
        }

        private void ActivateCard()
        {
            if (!m_MyCard.IsInitialized)
            {
                OnCardInitialization();
            }

            OnCardActivation();

            OnCardActivated?.Invoke(m_MyCard.type);
        }
    }
}
