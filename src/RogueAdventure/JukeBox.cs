/*
 * Offers a once-a-day reward from the jukebox. The panel and animation are off until the player
 * has completed at least two levels and while any cards are still locked. After that they are on
 * only when the last daily reward was not collected today. Collect opens the unlocker. Its
 * callback records and saves the reward when the result is Collected, then runs Initialize again
 * so the panel reflects the new state.
 */
using UnityEngine;
using NORTEZA;
using RogueAdventure.Cards;
using System;

namespace RogueAdventure
{
    public class JukeBox : MonoBehaviour
    {
        public Animator anim;
        public GameObject panel;

        private bool m_Enabled;

        void Start()
        {
            Initialize();
        }

        void Initialize()
        {
            if (GameMaster.Instance.Player.CompletedLevels < 2 || CardMaster.Instance.GetLockedCards().Count == 0)
            {
                m_Enabled = false;
                anim.enabled = false;
                panel.SetActive(false);
                return;
            }

            // Compares calendar dates only. A reward taken yesterday enables the jukebox, and one
            // taken today keeps it off.
            if (GameMaster.Instance.Player.LastDailyReward.Date != DateTime.Today)
            {
                m_Enabled = true;
                anim.enabled = true;
                panel.SetActive(true);
            }
            else
            {
                m_Enabled = false;
                anim.enabled = false;
                panel.SetActive(false);
            }
        }

        public void Collect()
        {
            if (!m_Enabled)
            {
                return;
            }
            // The panel is hidden right away and only comes back through Initialize in the
            // callback.
            panel.SetActive(false);

            GameMaster.Instance.unlocker.Initialize((Unlocker.Result result) =>
            {
                if (result == Unlocker.Result.Collected)
                {
                    GameMaster.Instance.Player.CollectDailyReward();
                    GameMaster.Instance.SaveGame();
                }

                // Runs whatever the result is, so a reward that was not collected brings the panel
                // back.
                Initialize();
            }, false);
            GameMaster.Instance.unlocker.transform.parent.gameObject.SetActive(true);
        }
    }
}
