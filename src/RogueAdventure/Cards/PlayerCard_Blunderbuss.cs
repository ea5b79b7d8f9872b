/*
 * Adds 5 to both minimum and maximum projectile damage on initialization. On activation it adds
 * the character's base AttackSpeed to the session's AttackSpeed, and OnDisable takes that back
 * out. For example, base 0.5 and session 0.5 give 1.0 while active and return to 0.5 after
 * OnDisable.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Blunderbuss : PlayerCard
    {
        /// <summary>
        /// Set once the AttackSpeed bonus is applied, so OnDisable subtracts it only after an
        /// activation and only once.
        /// </summary>
        private bool m_FirerateLowered;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Blunderbuss;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 5;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 5;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            // the character's base time between shots added while the player is in the level
            m_FirerateLowered = true;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed += Singleton<GameMaster>.Instance.CurrentCharacterBaseStats.AttackSpeed;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Without this guard, disabling a card that was never activated would lower
            // AttackSpeed below its value.
            if (m_FirerateLowered)
            {
                m_FirerateLowered = false;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed -= Singleton<GameMaster>.Instance.CurrentCharacterBaseStats.AttackSpeed;
            }
        }
    }
}
