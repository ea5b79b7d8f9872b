/*
 * Cuts the session's current RechargeTime by 35% on initialization, keeping 65%; for example, 2.0
 * becomes 1.3. It applies to the current value, so it compounds with earlier cuts.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_EnergyDrink : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.EnergyDrink;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.RechargeTime -=
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.RechargeTime * 0.35f;
        }
    }
}
