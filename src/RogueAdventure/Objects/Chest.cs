/*
 * An interactive object whose interaction opens the store through the GameMaster singleton.
 */
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Objects
{
    public class Chest : InteractiveObject
    {


        protected override void DoInteract()
        {
            Singleton<GameMaster>.Instance.EnterStore();
            
        }

       
    }
}
