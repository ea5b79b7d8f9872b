/*
 * Runs a door that the player enters by standing inside its trigger. Update counts whole seconds
 * while the player stays inside and shows a countdown indicator. After two ticks, Enter protects
 * the player, plays the camera's level-complete animation and collects the remaining orbs. It then
 * either walks the player into an animated shuttle before loading, or loads at once. LoadLevel may
 * show a video ad first, and both paths end in the game master's store entry.
 */
using System.Collections;
using UnityEngine;
using NORTEZA.Helpers;
using UnityEngine.Advertisements;

namespace RogueAdventure.Objects
{
    public class Door : MonoBehaviour
    {
        public Animator ShuttleAnimator;
        public float enterShuttleDelay = 1;
        public float loadLevelDelay;
        public GameObject enterIndicator;
        public Color enterIndicatorColor;

        private bool m_IsOpen;
        private bool m_Executed;

        private bool m_Lerping;
        private Vector3 m_LerpStart;
        private Transform m_LerpTrans;
        private float m_LerpStartTime;

        private int m_CurrentTick;
        /// <summary>
        /// Used only to build the countdown text: with the value 2 the indicator reads 2 on
        /// entering and 1 after the first tick.
        /// </summary>
        private float m_PlayerEnterTime = 2f;
        private bool m_PlayerEntered;
        private PlayerHealth m_PlayerHealth;
        private float m_CurrentTime;

        private bool m_ShuttleEntered;

        public void Open()
        {
            m_IsOpen = true;
        }

        void OnTriggerEnter(Collider col)
        {
            // While the player is already flagged as inside, further enter events are ignored, so
            // m_PlayerHealth keeps the first player's component.
            if (m_PlayerEntered) return;
            if (col.tag == "Player")
            {
                m_PlayerHealth = col.GetComponent<PlayerHealth>();
                m_PlayerEntered = true;
            }
        }

        void OnTriggerExit(Collider col)
        {
            if (col.tag == "Player")
            {
                // Clearing the flag makes the next Update reset the timer and tick count, so
                // leaving early restarts the whole countdown.
                m_PlayerEntered = false;
            }
        }

        void Update()
        {
            if (m_PlayerEntered && !m_ShuttleEntered)
            {
                // After a tick m_CurrentTime is reset and then increased in the same frame, so it
                // is exactly zero only on the first frame inside; TimerTick shows the later
                // indicators.
                if (m_CurrentTime == 0f && enterIndicator != null)
                {
                    var go = Instantiate(enterIndicator, transform.position + Vector3.up, Quaternion.identity);
                    go.GetComponent<UIWorldSpaceIndicator>().SetText("ENTERING IN\n" + Mathf.RoundToInt(m_PlayerEnterTime - m_CurrentTick), enterIndicatorColor, 1f);
                }
                // Trace: entering at time 0 shows "2"; after about 1 second the first tick shows
                // "1"; after about 2 seconds the second tick calls Enter.
                if (m_CurrentTime >= 1f)
                {
                    TimerTick();
                    m_CurrentTime = 0f;
                }
                m_CurrentTime += Time.deltaTime;
            }
            else
            {
                // Also runs once m_ShuttleEntered is set, so the countdown stops after a
                // successful entry.
                m_CurrentTime = 0f;
                m_CurrentTick = 0;
            }
            if (m_Lerping)
            {
                // Moves the player toward the door's x and z at ground height; t grows at twice
                // the elapsed time and Vector3.Lerp clamps it, so the move finishes after 0.5
                // seconds.
                m_LerpTrans.position = Vector3.Lerp(m_LerpStart, new Vector3(transform.position.x, 0, transform.position.z), (Time.time - m_LerpStartTime) * 2f);
            }
        }

        private void TimerTick()
        {
            m_CurrentTick++;
            // The indicator is only shown for the first tick; the second tick triggers entry
            // instead.
            if (m_CurrentTick < 2 && enterIndicator != null)
            {
                var go = Instantiate(enterIndicator, transform.position + Vector3.up, Quaternion.identity);
                go.GetComponent<UIWorldSpaceIndicator>().SetText("ENTERING IN\n" + Mathf.RoundToInt(m_PlayerEnterTime - m_CurrentTick), enterIndicatorColor, 1f);
            }
            if (m_CurrentTick == 2)
            {
                Enter();
            }
        }

        void Enter()
        {
            // Checks for a dead player before m_ShuttleEntered, so a dead player never starts the
            // entry sequence; a live one gets 5 seconds of invulnerability for the transition.
            var playerHealth = Singleton<GameMaster>.Instance.CurrentPlayer.GetComponent<PlayerHealth>();
            if (playerHealth != null)
            {
                if (playerHealth.IsDead())
                    return;
                playerHealth.SetInvulnerabilityTime(5f, true);
            }

            // Guards against a second entry, so the animation trigger, orb sweep and load run at
            // most once per door.
            if (m_ShuttleEntered) return;
            if (enterIndicator != null)
            {
                var go = Instantiate(enterIndicator, transform.position + Vector3.up, Quaternion.identity);
                go.GetComponent<UIWorldSpaceIndicator>().SetText("ENTERING!", enterIndicatorColor, 1f);
            }
            UnityEngine.Camera.main.GetComponentInParent<Animator>().SetTrigger("LevelComplete");
            m_ShuttleEntered = true;
            // Orbs still in their spawn delay return early from Collect and are left in the scene.
            CollectUncollectedOrbs();
            if (ShuttleAnimator != null)
                StartCoroutine(EnterShuttleDelay());
            else
                LoadLevel();
        }

        private void CollectUncollectedOrbs()
        {
            var orbs = FindObjectsOfType<ExperienceOrb>();
            for (int i = 0; i < orbs.Length; ++i)
            {
                if (i == 1)
                    orbs[i].Collect(false);
                else
                    orbs[i].Collect(true);
            }
        }

        void EnterShuttle()
        {
            Debug.Log("Door: Player entered");
            m_Executed = true;

            var orbs = FindObjectsOfType<ExperienceOrb>();
            for (int i = 0; i < orbs.Length; ++i)
            {
                if (i == 1)
                    orbs[i].Collect(false);
                else
                    orbs[i].Collect(true);
            }

            if (ShuttleAnimator != null)
                StartCoroutine(EnterShuttleDelay());
            else
                LoadLevel();
        }

        /// <summary>
        /// Takes control away from the player, faces them along +x and starts the Update lerp.
        /// After enterShuttleDelay it stops the lerp, fires the player's and shuttle's enter
        /// animations and schedules LoadLevel after loadLevelDelay.
        /// </summary>
        IEnumerator EnterShuttleDelay()
        {
            // Move the player
            var character = Singleton<GameMaster>.Instance.CurrentPlayer.GetComponent<PlayerCharacter>();
            character.DisableInput();
            // A zero Move passes no displacement to the character controller before the lerp sets
            // the position directly.
            character.GetComponent<CharacterController>().Move(Vector3.zero);
            character.transform.forward = Vector3.right;

            m_LerpStart = character.transform.position;
            m_LerpTrans = character.transform;
            m_LerpStartTime = Time.time;
            m_Lerping = true;

            yield return new WaitForSeconds(enterShuttleDelay);
            m_Lerping = false;
            character.Anim.SetTrigger("enter");
            ShuttleAnimator.SetTrigger("PlayerEnterShuttle");
            // Invoke looks the method up by name, so renaming LoadLevel would silently stop the
            // level load.
            Invoke("LoadLevel", loadLevelDelay);
        }

        /// <summary>
        /// Shows the "video" ad only when the completed-level count is a multiple of 15 (0, 15, 30
        /// and so on) and an ad is ready; otherwise it goes straight to the store.
        /// </summary>
        void LoadLevel()
        {
            // ADS
            if (Singleton<GameMaster>.Instance.Player.CompletedLevels % 15 == 0 && Advertisement.IsReady("video"))
            {
                var options = new ShowOptions { resultCallback = HandleVideoResult };
                Advertisement.Show("video", options);
            }
            else
            {
                Singleton<GameMaster>.Instance.EnterStore();
            }

        }
        void HandleVideoResult(ShowResult result)
        {
            // The result is ignored, so a finished, skipped or failed ad all lead to the store.
            Singleton<GameMaster>.Instance.EnterStore();
        }
    }
}
