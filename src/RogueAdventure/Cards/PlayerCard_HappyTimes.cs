/*
 * On initialisation, adds the player's current health to both the minimum and the maximum session
 * projectile damage, so with 4 health a 3–6 range becomes 7–10. The bonus is fixed at that moment
 * and does not follow later health changes.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_HappyTimes : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.HappyTimes;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin +=Singleton<GameMaster>.Instance.CurrentSessionAttributes .CurrentHealth;
        }
    }
}
