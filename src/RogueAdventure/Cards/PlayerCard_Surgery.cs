/*
 * Adds one to the session damage multiplier on initialisation. On activation it deals one point of
 * world damage to the player, except in the scene named "stats", where activation returns early
 * without damage.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Surgery : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Surgery;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();
            
            Singleton<GameMaster>.Instance.CurrentSessionAttributes.DamageMultiplier++;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            // Exact, case-sensitive comparison against the active scene's name.
            if (SceneManager.GetActiveScene().name == "stats")
            {
                Debug.Log("Ignoring card activation on stats scene");
                return;
            }
            
            GetComponent<PlayerHealth>().TakeDamage(1, DamageType.World, false);
        }
    }
}
