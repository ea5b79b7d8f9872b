/*
 * On initialisation, lowers session attack speed by a quarter of the character's base attack
 * speed, not the current session value, and adds 5 to both ends of the projectile damage range.
 * With base 2.0 and session 3.0, the session value becomes 2.5.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Rubberduck : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.RubberDuck;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed -= Singleton<GameMaster>.Instance.CurrentCharacterBaseStats.AttackSpeed * 0.25f;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 5;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 5;
        }
    }
}
