/*
 * Card that, on initialization, adds 4 to the session's power capacity, the maximum PlayerAttack
 * refills to on each reload and reports through OnPowerCapacityChanged.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_ValueSizeCanister : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.ValueSizeCanister;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity += 4;
        }
    }

}
