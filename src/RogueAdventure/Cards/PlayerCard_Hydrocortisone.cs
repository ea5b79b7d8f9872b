/*
 * Adds 4 to the session invulnerability time granted after taking damage, once, on initialisation,
 * with nothing undone later.
 */
using NORTEZA;
using NORTEZA.Helpers;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Hydrocortisone : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Hydrocortisone;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            Singleton<GameMaster>.Instance.CurrentSessionAttributes.TakeDamageInvulnerabilityTime += 4f;
        }
    }
}
