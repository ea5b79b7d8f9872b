/*
 * A ScriptableObject that defines one timed player effect: its duration, the effects spawned on
 * start and end, and the floating text indicator. It also holds the runtime timer and the
 * activation flag on the asset itself, so every holder of the same asset shares them. IsActive
 * follows the timer, and Activated follows the start/end calls, which lets the owner detect
 * expiry.
 */
using UnityEngine;

namespace RogueAdventure
{
    [CreateAssetMenu(menuName = "TemporaryItems/Default")]
    public class TemporaryItem : ScriptableObject
    {
        public enum E_TemporaryItems
        {
            Disoriented,
            Snooze,
            Powerless
        }

        public E_TemporaryItems type;

        public bool Activated
        {
            get { return m_Activated; }
        }

        public float duration;

        public string effectIndicatorActivatedText;
        public Color effectIndicatorActivatedColor;

        public string effectIndicatorDeactivatedText;
        public Color effectIndicatorDeactivatedColor;

        public GameObject effectIndicator;

        public GameObject activationEffect;
        public GameObject deactivationEffect;

        private float m_CurrentDuration;
        private bool m_Activated;

        public void Activate(Transform playerTransform)
        {
            if (activationEffect != null)
            {
                Instantiate(activationEffect, playerTransform.position, Quaternion.identity);
            }

            // The indicator prefab is required. It is spawned one unit above the player and must
            // carry a UIWorldSpaceIndicator.
            GameObject indicator = Instantiate(effectIndicator, playerTransform.position + Vector3.up, Quaternion.identity);
            UIWorldSpaceIndicator worldIndicator = indicator.GetComponent<UIWorldSpaceIndicator>();
            worldIndicator.SetText(effectIndicatorActivatedText, effectIndicatorActivatedColor, 0.5f);

            // Resets the countdown to the full duration; IsActive is true only while the countdown
            // is above zero.
            m_CurrentDuration = duration;
            m_Activated = true;
        }

        public void Deactivate(Transform playerTransform)
        {
            if (deactivationEffect != null)
            {
                Instantiate(deactivationEffect, playerTransform.position, Quaternion.identity);
            }

            GameObject indicator = Instantiate(effectIndicator, playerTransform.position + Vector3.up, Quaternion.identity);
            UIWorldSpaceIndicator worldIndicator = indicator.GetComponent<UIWorldSpaceIndicator>();
            worldIndicator.SetText(effectIndicatorDeactivatedText, effectIndicatorDeactivatedColor, 0.5f);

            // Clears only the flag. The timer is already at zero when PlayerTemporaryItems calls
            // this.
            m_Activated = false;
        }

        public bool IsActive()
        {
            return m_CurrentDuration > 0;
        }

        public void UpdateMe(float deltatime)
        {
            m_CurrentDuration -= deltatime;
            // Clamps at zero so the timer never goes negative.
            if (m_CurrentDuration <= 0)
            {
                m_CurrentDuration = 0;
            }
        }
    }
}
