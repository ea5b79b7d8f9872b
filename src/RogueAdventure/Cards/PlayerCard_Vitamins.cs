/*
 * Card that, on initialization, raises movement speed, shortens the session's attack interval and
 * adds 1 to both projectile damage bounds.
 */
namespace RogueAdventure.Cards
{
    public class PlayerCard_Vitamins : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Vitamins;
        }
        /// <summary>
        /// AttackSpeed is the delay PlayerAttack waits between shots, so subtracting from it fires
        /// faster; the cut is a quarter of the character's base value rather than the current one,
        /// e.g. a base of 0.4 removes 0.1 per card.
        /// </summary>
        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.IncreaseMovementSpeed(0.1f);
            // 25 % speed increase
            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed -= 
                NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentCharacterBaseStats.AttackSpeed * 0.25f;

            // Flat increase
            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax ++;
            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin++;
        }
    }

}
