/*
 * While activated, adds 2 to both minimum and maximum projectile damage every time the player
 * takes damage; OnDisable unsubscribes from the static event.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Diary : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Diary;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            PlayerHealth.OnPlayerTakeDamage += HandleDamageTaking;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            PlayerHealth.OnPlayerTakeDamage -= HandleDamageTaking;
        }

        /// <summary>
        /// Gains stay on the session attributes after OnDisable, so five hits give +10 to each
        /// value.
        /// </summary>
        private void HandleDamageTaking()
        {
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 2;
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 2;
        }
    }
}
