/*
 * Runs the boss intro once, the first time a Player-tagged collider enters this trigger. It wakes
 * the body and both stalk animators, and shakes the camera if a CameraShake exists. It then slows
 * the camera animator to a fifth of normal speed for the BossIntro clip and shows the info canvas.
 * After focusDelay seconds, CameraUnfocus restores the speed, hides the canvas and calls Begin on
 * the three AI components, so the fight starts only when the intro ends.
 */
using RogueAdventure.Camera;
using NORTEZA.Helpers;
using UnityEngine;




using NORTEZA;

namespace RogueAdventure.Enemies
{
    public class PollenatorIntro : MonoBehaviour
    {
        public Animator animCamera;
        public Animator animPollenator;
        public Animator animPollenatorStalkL;
        public Animator animPollenatorStalkR;



        public float focusDelay;

        public GameObject infoCanvas;

        [Header("AIComponents")]
        public PollenatorAI pollenatorAI;

        public PollenatorStalkAI stalkLAI;
        public PollenatorStalkAI stalkRAI;

        private bool m_IntroTriggered;

        private CameraShake m_CameraShake;

        private void Awake()
        {
            m_CameraShake = FindObjectOfType<CameraShake>();
        }

        private void PlayIntro()
        {
            animPollenator.SetTrigger("wakeup");
            animPollenatorStalkL.SetTrigger("wakeup");
            animPollenatorStalkR.SetTrigger("wakeup");

            if (m_CameraShake != null)
                m_CameraShake.Shake(0.5f, 0.15f);

            CameraFocus();

         }

        private void CameraFocus()
        {
            animCamera.speed = 0.2f;

            animCamera.SetTrigger("BossIntro");

            infoCanvas.gameObject.SetActive(true);
            // Invoke finds the method by its name string, so renaming CameraUnfocus would stop the
            // fight from ever starting.
            Invoke("CameraUnfocus", focusDelay);
        }

        private void CameraUnfocus()
        {
            animCamera.speed = 1f;

            infoCanvas.gameObject.SetActive(false);

            ActivatePollenator();
        }

        private void ActivatePollenator()
        {
            pollenatorAI.Begin();
            stalkLAI.Begin();
            stalkRAI.Begin();
        }

        private void OnTriggerEnter(Collider col)
        {
            if (m_IntroTriggered)
                return;

            if (col.tag == "Player")
            {
                m_IntroTriggered = true;

                PlayIntro();
            }
        }
    }
}
