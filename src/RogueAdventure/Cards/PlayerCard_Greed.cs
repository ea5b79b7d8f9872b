/*
 * Sets the session's VaccineMachineSpawnChance to 1 on initialization, overwriting any earlier
 * value rather than adding to it.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Greed : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Greed;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineMachineSpawnChance = 1;
        }
    }
}
