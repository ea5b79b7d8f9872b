/*
 * Card that, on initialization, raises both the minimum and maximum projectile damage of the
 * session by 3, so the range shifts up without widening; e.g. 4–6 becomes 7–9.
 */
namespace RogueAdventure.Cards
{
    public class PlayerCard_ToyHammer : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.ToyHammer;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMax += 3;
            NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileDamageMin += 3;
        }
    }

}
