/*
 * Card that, on initialization, sets the session's respawn cost to 100; it assigns rather than
 * adds, so it replaces whatever cost was in place.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Willpower : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Willpower;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.RespawnCost = 100;
        }
    }

}
