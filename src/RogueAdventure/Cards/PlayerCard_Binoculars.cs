/*
 * Doubles the session's projectile range when the Binoculars card is first initialized in a run,
 * so 8 becomes 16, and not again on reactivation.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Binoculars : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Binoculars;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileRange *= 2;
        }
    }

}
