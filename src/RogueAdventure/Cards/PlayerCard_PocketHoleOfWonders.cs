/*
 * Drops one itemDrop at the player's position on the first damage taken, then marks the card used
 * and unsubscribes, so it never drops again.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_PocketHoleOfWonders : PlayerCard
    {
        public GameObject itemDrop;
        
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.PocketHoleOfWonders;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();
            
            // A card that is already used skips subscribing, so activating it again gives no
            // second drop.
            if (m_MyCard.IsUsed)
            {
                return;
            }
            
            GetComponent<PlayerHealth>().OnTakeDamage += HandleDamage;
        }

        private void HandleDamage()
        {
            // Marking the card used here is what makes later activations return early.
            m_MyCard.Use();
            Instantiate(itemDrop, transform.position, Quaternion.identity);
            GetComponent<PlayerHealth>().OnTakeDamage -= HandleDamage;
        }
    }
}
