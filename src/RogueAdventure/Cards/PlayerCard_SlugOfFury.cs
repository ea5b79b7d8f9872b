/*
 * When the player is hit, grants a timed boost: +5 to both ends of the damage range and attack
 * speed forced to 0.05, lasting 7 seconds from the latest hit. HandleDamageTaking starts or
 * refreshes the countdown, Update counts it down each frame and reverts the boost at zero, and
 * OnDisable reverts it early. m_BuffActive ensures the +5 is added and removed once per boost.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_SlugOfFury : PlayerCard
    {
        /// <summary>
        /// Each hit resets the countdown to this duration, in seconds, since Update subtracts
        /// Time.deltaTime.
        /// </summary>
        private float m_BuffTimer = 7f;
        private float m_CurrentTimer;

        private bool m_BuffActive;

        /// <summary>
        /// The session attack speed saved before it is overwritten; it is restored as is, so
        /// changes made to attack speed during the boost are lost.
        /// </summary>
        private float m_PreviousFirerate;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.SlugOfFury;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();
            
            GetComponent<PlayerHealth>().OnTakeDamage += HandleDamageTaking;
        }

        private void HandleDamageTaking()
        {
            // Reset before the active check, so a hit during the boost extends it to a full 7
            // seconds without stacking another +5.
            m_CurrentTimer = m_BuffTimer;
            if (m_BuffActive)
                return;
            m_BuffActive = true;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 5;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 5;
            m_PreviousFirerate = Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed;
            // Sets an absolute value rather than a relative change.
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed = 0.05f;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            
            GetComponent<PlayerHealth>().OnTakeDamage -= HandleDamageTaking;
            
            if (m_BuffActive)
            {
                m_BuffActive = false;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin -= 5;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax -= 5;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed = m_PreviousFirerate;
            }
        }

        private void Update()
        {
            // Stays idle at zero or below, so nothing runs between boosts.
            if (m_CurrentTimer <= 0f)
                return;

            m_CurrentTimer -= Time.deltaTime;

            // The m_BuffActive check stops a second revert when OnDisable already reverted the
            // boost while time was left.
            if (m_CurrentTimer <= 0f && m_BuffActive)
            {
                m_BuffActive = false;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin -= 5;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax -= 5;
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed = m_PreviousFirerate;
            }
        }
    }
}
