/*
 * Adds one to the session damage multiplier on activation and takes it back the first time the
 * player is hit. m_Activated records whether that point is still held, so it is removed at most
 * once. OnDisable also removes it if it is still held and the card master still reports the card
 * activated.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_LoveLetter : PlayerCard
    {
        private int m_StartDamageMin;
        private int m_StartDamageMax;
        private bool m_Activated;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.LoveLetter;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.DamageMultiplier++;
            m_Activated = true;
            PlayerHealth.OnPlayerTakeDamage += HandleDamageTaking;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            
            PlayerHealth.OnPlayerTakeDamage -= HandleDamageTaking;

            // Requiring m_Activated stops a second decrement after a hit has already taken the
            // point back.
            if (CardMaster.Instance.IsCardActivated(GetCardType()) && m_Activated)
            {
                m_Activated = false;
                if(Singleton<GameMaster>.Instance != null)
                    Singleton<GameMaster>.Instance.CurrentSessionAttributes.DamageMultiplier--;
            }
        }

        private void HandleDamageTaking()
        {
            // Only the first hit after activation costs the bonus; later hits return here.
            if(!m_Activated)return;
            m_Activated = false;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.DamageMultiplier--;
        }
    }
}
