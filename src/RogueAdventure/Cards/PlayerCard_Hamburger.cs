/*
 * Adds 2 to both ends of the session projectile damage range once, on initialisation, so a 3–6
 * range becomes 5–8; nothing is undone later.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Hamburger : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Hamburger;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 2;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 2;
        }
    }
}
