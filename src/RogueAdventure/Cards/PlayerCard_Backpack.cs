/*
 * Doubles the session's power capacity when the Backpack card is first initialized in a run, so 5
 * becomes 10, and not again on reactivation.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Backpack : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Backpack;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity *= 2;
        }
    }

}
