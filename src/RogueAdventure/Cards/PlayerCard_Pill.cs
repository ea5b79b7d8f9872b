/*
 * Adds 0.05 movement speed through the session attributes once, on initialisation; there is no
 * event wiring and nothing is undone later.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Pill : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Pill;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.IncreaseMovementSpeed(0.05f);
        }
    }
}
