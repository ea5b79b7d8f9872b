/*
 * On initialisation, raises movement speed by 0.25 through the session attributes and adds one
 * health through the player's health component; both are one-off changes.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_NewSneakers : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.NewSneakers;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.IncreaseMovementSpeed(0.25f);
            GetComponent<PlayerHealth>().AddHealth(1);
        }
    }
}
