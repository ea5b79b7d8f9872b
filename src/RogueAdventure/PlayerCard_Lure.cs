using UnityEngine;

namespace RogueAdventure
{
	namespace Cards
	{
		public class PlayerCard_Lure : PlayerCard 
        {
			protected override PlayerCard.CardType DoGetCardType(){
				return PlayerCard.CardType.Lure;
			}

			protected override void OnCardInitialization(){
				base.OnCardInitialization ();
			}
		}
	}
}
