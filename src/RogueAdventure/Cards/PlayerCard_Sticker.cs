/*
 * Adds 2 to the session's maximum projectile damage only on initialization, leaving the minimum as
 * it is and widening the range.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Sticker : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Sticker;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 2;
        }
    }
}
