/*
 * Raises the session's critical hit chance by 0.05 in OnCardInitialization, on the current session
 * attributes held by the GameMaster singleton.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Blanket : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Blanket;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.CritChance += 0.05;
        }
    }
}
