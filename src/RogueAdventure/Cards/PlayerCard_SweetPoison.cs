/*
 * Card that, once activated, applies sweet poison through PlayerHealth and then deals one point of
 * World damage each time GameEvents reports a completed objective, until this component is
 * disabled.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_SweetPoison : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.SweetPoison;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            GetComponent<PlayerHealth>().AddSweetPoison();

            GameEvents.OnObjectiveCompleted += HandleObjectiveCompleted;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // The objective event is static on GameEvents, so removing the handler here stops
            // further damage calls into this component.
            GameEvents.OnObjectiveCompleted -= HandleObjectiveCompleted;
        }

        private void HandleObjectiveCompleted()
        {
            // take damage
            GetComponent<PlayerHealth>().TakeDamage(1, DamageType.World, false);
        }
    }

}
