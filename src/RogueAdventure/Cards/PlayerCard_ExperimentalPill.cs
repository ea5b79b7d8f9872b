/*
 * On initialization, raises movement speed by 0.35 and sets the session's current health to 1. On
 * each activation it adds 10 vaccine, unless the active scene is named stats.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RogueAdventure.Cards
{
    public class PlayerCard_ExperimentalPill : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.ExperimentalPill;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.IncreaseMovementSpeed(0.35f);
            // Assigns rather than subtracts, so any current health is replaced by exactly 1.
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.CurrentHealth = 1;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            if (SceneManager.GetActiveScene().name == "stats")
            {
                return;
            }

            // 10 vaccine at the start of each level
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AddVaccine(10);
        }
    }
}
