/*
 * Once the BlackDuck card is active, each completed objective randomly raises or lowers one
 * session attribute, until the component is disabled.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_BlackDuck : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.BlackDuck;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            GameEvents.OnObjectiveCompleted += HandleObjectiveCompleted;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            GameEvents.OnObjectiveCompleted -= HandleObjectiveCompleted;
        }

        private void HandleObjectiveCompleted()
        {
            // a buff or a debuff, even odds, of max damage 2, speed 10 % or crit chance 5 %
            int sign = Random.Range(0, 2) * 2 - 1;
            // Integer Random.Range excludes its upper bound, so this picks 0, 1 or 2 evenly, and
            // the sign above is 0*2-1 = -1 or 1*2-1 = 1.
            switch (Random.Range(0, 3))
            {
                case 0:
                    Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 2 * sign;
                    break;
                case 1:
                    Singleton<GameMaster>.Instance.CurrentSessionAttributes.IncreaseMovementSpeed(0.1f * sign);
                    break;
                case 2:
                    // Changes stack over objectives, so two debuffs here lower crit chance by 0.1
                    // in total.
                    Singleton<GameMaster>.Instance.CurrentSessionAttributes.CritChance += 0.05 * sign;
                    break;
            }
        }
    }
}
