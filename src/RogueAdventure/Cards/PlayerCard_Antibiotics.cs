/*
 * Heals the player by 2 once per run, when the Antibiotics card is first initialized; later
 * activations of it add no more health.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Antibiotics : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Antibiotics;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            GetComponent<PlayerHealth>().AddHealth(2);
        }
    }

}
