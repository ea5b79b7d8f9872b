/*
 * Stores an Inspector-set object and UnityEvent; invokes neither itself.
 */
using UnityEngine;
using UnityEngine.Events;

namespace RogueAdventure
{
    public class GameEventListener : MonoBehaviour
    {
        public GameObject objectToListen;
        public UnityEvent eventsToTrigger;
    }
}
