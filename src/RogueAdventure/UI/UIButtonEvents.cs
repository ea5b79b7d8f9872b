/*
 * When the event system selects this object, it runs every callback assigned in the inspector to
 * OnSelectEvents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RogueAdventure.UI
{

    public class UIButtonEvents : MonoBehaviour, ISelectHandler
    {
        public UnityEngine.Events.UnityEvent OnSelectEvents;

        public void OnSelect(BaseEventData eventData)
        {
            if (OnSelectEvents != null)
            {
                OnSelectEvents.Invoke();
            }
        }
    }

}
