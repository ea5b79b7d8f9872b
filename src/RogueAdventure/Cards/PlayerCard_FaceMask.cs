/*
 * Raises the session crit chance by a flat 0.02 once, when the card is initialised, with no event
 * wiring and nothing undone later.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_FaceMask : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.FaceMask;
        }
        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.CritChance += 0.02;
        }
    }
}
