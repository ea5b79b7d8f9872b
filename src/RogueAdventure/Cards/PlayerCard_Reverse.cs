/*
 * On initialisation, adds 5 to both ends of the projectile damage range and subtracts a quarter of
 * the current session attack speed, leaving 75% of it, so 2.0 becomes 1.5.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Reverse : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Reverse;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();
            
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 5;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 5;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed -=
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed * 0.25f;
        }
    }
}
