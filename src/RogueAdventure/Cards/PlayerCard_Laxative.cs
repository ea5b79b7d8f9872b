/*
 * Spawns defecationObject at the player's position each time the player takes damage, and also on
 * a repeating timer. Damage arrives through the static PlayerHealth.OnPlayerTakeDamage event,
 * which is detached on disable; the timer reschedules itself after every drop.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Laxative : PlayerCard
    {
        public GameObject defecationObject;

        /// <summary>
        /// Integer Random.Range excludes the upper bound, so with 10 and 30 each wait is a whole
        /// number of seconds from 10 to 29.
        /// </summary>
        public int minTime = 10;
        public int maxTime = 30;
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Laxative;
        }
        
        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            PlayerHealth.OnPlayerTakeDamage += HandleDamageTaking;
            Invoke("DefecateInvoker", Random.Range(minTime, maxTime));
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            PlayerHealth.OnPlayerTakeDamage -= HandleDamageTaking;
        }

        private void HandleDamageTaking()
        {
            Defecate();
        }

        private void DefecateInvoker()
        {
            Defecate();
            Invoke("DefecateInvoker", Random.Range(minTime, maxTime));
        }

        private void Defecate()
        {
            // With no prefab assigned, both paths spawn nothing, but the timer keeps rescheduling.
            if(defecationObject != null)
                Instantiate(defecationObject, transform.position, Quaternion.identity);
        }
    }
}
