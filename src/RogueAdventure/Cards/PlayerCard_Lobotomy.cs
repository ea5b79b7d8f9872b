/*
 * Makes a one-off trade on initialisation: +8 to both ends of the projectile damage range,
 * movement speed decreased by 0.5, power capacity overwritten to exactly 1 whatever it was before,
 * and 5 health added through the player's health component.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Lobotomy : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Lobotomy;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 8;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 8;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.DecreaseMovementSpeed(0.5f);
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity = 1;
            GetComponent<PlayerHealth>().AddHealth(5);
        }
    }
}
