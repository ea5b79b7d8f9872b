/*
 * Adds one to PowerCapacity on the GameMaster singleton's current session attributes on
 * initialization.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Clip : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Clip;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity += 1;
        }
    }

}
