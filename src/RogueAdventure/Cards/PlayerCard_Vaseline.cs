/*
 * Card that only reports its card type; its own code adds no effect.
 */
namespace RogueAdventure.Cards
{
    public class PlayerCard_Vaseline : PlayerCard
    {
        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.Vaseline;
        }
    }

}
