/*
 * Subtracts a fifth of the character's base AttackSpeed from the session's AttackSpeed on
 * initialization; for example, a base of 0.5 lowers it by 0.1.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_BottleRockets : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.BottleRockets;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed -= Singleton<GameMaster>.Instance.CurrentCharacterBaseStats.AttackSpeed * 0.2f;
        }
    }
}
