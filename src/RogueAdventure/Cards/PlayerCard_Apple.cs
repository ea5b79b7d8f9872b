/*
 * Once the Apple card is active, each completed objective adds the vaccine gained since activation
 * a second time; the handler is hooked on activation and unhooked on disable.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Apple : PlayerCard
    {
        /// <summary>
        /// Vaccine count taken at the latest activation; each objective measures the gain from it.
        /// </summary>
        private int m_StartVaccine;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Apple;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            m_StartVaccine = Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineCollected;

            GameEvents.OnObjectiveCompleted += DoubleVaccineOnObjectiveCompleted;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            GameEvents.OnObjectiveCompleted -= DoubleVaccineOnObjectiveCompleted;
        }

        private void DoubleVaccineOnObjectiveCompleted()
        {
            // Example: 10 vaccine at activation and 25 now gives 15, which is added; a count at or
            // below the start, as after buying, adds nothing.
            int amount = Singleton<GameMaster>.Instance.CurrentSessionAttributes.VaccineCollected - m_StartVaccine;
            if (amount > 0)
            {
                Singleton<GameMaster>.Instance.CurrentSessionAttributes.AddVaccine(amount);
            }
        }
    }
}
