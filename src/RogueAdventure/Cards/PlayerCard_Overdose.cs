/*
 * On initialisation, drops health to 1 and turns every point above 1 into +2 on both ends of the
 * projectile damage range. For example, 4 health gives (4 − 1) × 2 = +6. At 1 health or less the
 * card changes nothing.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Overdose : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Overdose;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            if (Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth > 1)
            {
                // Read before health is overwritten on the next line, because the bonus is based
                // on the old value.
                int multiplier = Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth = 1;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += (multiplier - 1) * 2;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += (multiplier - 1) * 2;
            }
        }
    }
}
