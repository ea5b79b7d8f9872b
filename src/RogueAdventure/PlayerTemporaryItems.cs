/*
 * Holds the player's temporary effects as a fixed array of TemporaryItem assets, looked up by
 * their type. Update ticks the timer of each active item, and runs the deactivation only once for
 * each item whose timer has just reached zero.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class PlayerTemporaryItems : MonoBehaviour
    {
        public TemporaryItem[] temporaryItems;

        public void Activate(TemporaryItem.E_TemporaryItems item)
        {
            TemporaryItem temporaryItem = GetItem(item);
            // Activating an item that is already running does nothing, so its timer is not
            // refreshed.
            if (temporaryItem != null && !temporaryItem.IsActive())
            {
                temporaryItem.Activate(transform);
            }
        }

        public bool IsActive(TemporaryItem.E_TemporaryItems item)
        {
            TemporaryItem temporaryItem = GetItem(item);
            if (temporaryItem != null && temporaryItem.IsActive())
            {
                return true;
            }

            return false;
        }

        TemporaryItem GetItem(TemporaryItem.E_TemporaryItems item)
        {
            // Linear scan that returns the first entry with a matching type, or null if none
            // matches.
            for (int i = 0; i < temporaryItems.Length; i++)
            {
                if (temporaryItems[i].type == item)
                {
                    return temporaryItems[i];
                }
            }

            return null;
        }

        void Update()
        {
            for (int i = 0; i < temporaryItems.Length; i++)
            {
                TemporaryItem temporaryItem = temporaryItems[i];
                if (temporaryItem.IsActive())
                {
                    temporaryItem.UpdateMe(Time.deltaTime);
                }

                // Activated stays true after the timer ends, and this catches that one frame to
                // run Deactivate once.
                if (temporaryItem.Activated && !temporaryItem.IsActive())
                {
                    temporaryItem.Deactivate(transform);
                }
            }
        }
    }
}
