/*
 * Heals the player by 1 for each completed objective once the Antidepressant card is active, until
 * the component is disabled.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Antidepressant : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Antidepressant;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            // Hooked here rather than in OnEnable, so a card that is not active never heals.
            GameEvents.OnObjectiveCompleted += HandleObjectiveCompleted;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            GameEvents.OnObjectiveCompleted -= HandleObjectiveCompleted;
        }

        private void HandleObjectiveCompleted()
        {
            GetComponent<PlayerHealth>().AddHealth(1);
        }
    }

}
