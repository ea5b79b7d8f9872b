/*
 * One-shot trigger: the first Player-tagged collider to enter disables the current player's input,
 * fires its emerge animation trigger and the configured events, then enters the outro after
 * timeToEnterOutro seconds.
 */
using UnityEngine;
using NORTEZA.Helpers;

namespace RogueAdventure
{
	public class BossCompletedTrigger : MonoBehaviour
	{
		public UnityEngine.Events.UnityEvent triggeredEvents;
		public float timeToEnterOutro;
		private bool m_TriggerUsed;

		void OnTriggerEnter(Collider col)
		{
            // Later entries are ignored, so the outro is scheduled only once.
            if (m_TriggerUsed)
            {
                return;
            }

            if (col.tag == "Player")
			{
                m_TriggerUsed = true;
				GameMaster.Instance.CurrentPlayer.GetComponent<PlayerCharacter>().DisableInput();
				GameMaster.Instance.CurrentPlayer.GetComponent<PlayerCharacter>().Anim.SetTrigger ("emerge");

				if (triggeredEvents != null) {
                    triggeredEvents.Invoke();
                }

                Invoke ("EnterOutroScene", timeToEnterOutro);
			}
		}

		void EnterOutroScene()
		{
			GameMaster.Instance.EnterOutro ();
		}
	}
}
