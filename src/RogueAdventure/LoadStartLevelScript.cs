/*
 * Loads the start scene the first time the player enters this trigger.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure
{
    public class LoadStartLevelScript : MonoBehaviour
    {
        private bool m_Triggered;

        void OnTriggerEnter(Collider col)
        {
            // Later entries are ignored, so EnterStartScene is requested only once per instance.
            if (m_Triggered)
            {
                return;
            }

            if (col.tag == "Player")
            {
                m_Triggered = true;
                GameMaster.Instance.EnterStartScene();
            }
        }
    }
}
