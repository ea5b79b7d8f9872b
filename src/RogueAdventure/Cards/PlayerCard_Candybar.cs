/*
 * Lifts the session's minimum projectile damage toward its maximum on initialization, by half the
 * gap between them. For example, min 4 and max 10 give min 7, and the max stays unchanged.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Candybar : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Candybar;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            // min damage brought halfway to the max
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin +=
                (Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax - Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin) / 2;
        }
    }
}
