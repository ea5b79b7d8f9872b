/*
 * On activation, grants 1000 vaccine if the Pill, Clip and Water cards are all activated, then
 * marks the card used so later activations do nothing. If any of the three is missing, nothing is
 * granted and the card stays unused, so a later activation can still pay out.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_SecretRecipe : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.SecretRecipe;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            if (m_MyCard.IsUsed)
            {
                return;
            }
            
            if (CardMaster.Instance.IsCardActivated(Card.CardType.Pill) &&
                CardMaster.Instance.IsCardActivated(Card.CardType.Clip) &&
                CardMaster.Instance.IsCardActivated(Card.CardType.Water) &&
                !m_MyCard.IsUsed)
            {
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.AddVaccine(1000);
                m_MyCard.Use();
            }
        }
    }
}
