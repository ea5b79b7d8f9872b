/*
 * Waits loadTime seconds after Start, then either loads sceneName or asks the GameMaster singleton
 * to enter the stats scene. Pressing Escape loads the "init" scene at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NORTEZA.Helpers;

namespace NORTEZA
{
    public class ChangeLevelTimer : MonoBehaviour
    {
        public string sceneName;
        public float loadTime;

        public bool enterStatsScene;
        private bool m_IntroSkipped;

        private void Start()
        {
            if (enterStatsScene)
            {
                // This branch skips the sceneName check and does not look at m_IntroSkipped.
                Invoke("EnterStatsScene", loadTime);
                return;
            }

            if (string.IsNullOrEmpty(sceneName))
                Debug.LogError("Trying to load empty scene");
            else
                Invoke("ChangeScene", loadTime);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene("init");
                m_IntroSkipped = true;
            }
        }

        private void ChangeScene()
        {
            // The flag stops the pending delayed call from loading sceneName after Escape has
            // already started loading "init".
            if (!m_IntroSkipped) SceneManager.LoadScene(sceneName);
        }

        private void EnterStatsScene()
        {
            Singleton<RogueAdventure.GameMaster>.Instance.EnterStatsScene(false);
        }
    }
}
