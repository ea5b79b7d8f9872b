/*
 * Adds 10 health on initialization, through the PlayerHealth component on the card's own
 * GameObject.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_EpicLiquid : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.EpicLiquid;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            GetComponent<PlayerHealth>().AddHealth(10);
        }
    }

}
