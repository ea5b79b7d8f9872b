/*
 * Card that, on initialization, adds 0.05 to the session's chest spawn chance; it stacks
 * additively, e.g. 0.10 becomes 0.15.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Treasure : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Treasure;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ChestSpawnChance += 0.05;
        }
    }

}
