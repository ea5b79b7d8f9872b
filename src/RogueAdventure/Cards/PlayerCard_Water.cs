/*
 * Card that, on initialization, adds one point of health through the PlayerHealth component on the
 * same object.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Water : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Water;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            GetComponent<PlayerHealth>().AddHealth(1);
        }
    }

}
