/*
 * Cuts the session's current RechargeTime by 90% on initialization, keeping a tenth of it; for
 * example, 2.0 becomes 0.2, compounding with earlier cuts.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_CaffeineOverdose : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.CaffeineOverdose;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.RechargeTime -=
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.RechargeTime * 0.9f;
        }
    }
}
