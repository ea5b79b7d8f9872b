/*
 * Player card of Machinery type that, when initialized, adds 0.05 to the current session's vaccine
 * machine spawn chance.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Machinery : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Machinery;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();
            // The increase is additive, so each initialized card stacks: two cards add 0.10.
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineMachineSpawnChance += 0.05;
        }
    }
}
