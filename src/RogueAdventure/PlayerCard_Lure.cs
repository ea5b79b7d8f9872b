/*
 * A player card that reports the Lure type and adds nothing to the base initialization.
 */
using UnityEngine;

namespace RogueAdventure
{
	namespace Cards
	{
		public class PlayerCard_Lure : PlayerCard 
        {
			protected override Card.CardType DoGetCardType(){
				return Card.CardType.Lure;
			}

			protected override void OnCardInitialization(){
				base.OnCardInitialization ();
			}
		}
	}
}
