/*
 * Shakes a camera transform when the player attacks or takes damage, using a separate intensity
 * and decay for each. Awake records the resting position, adjusted for the screen's
 * width-to-height ratio, and reads the saved on/off setting. The event handlers only set the
 * intensity and decay. Update then jitters the transform toward random points around the resting
 * position until the intensity has decayed to zero, and then puts it back in place.
 */
using UnityEngine;

namespace RogueAdventure.Camera
{
    public class CameraShake : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake with no check for duplicates, so the most recently awoken instance is the
        /// one returned.
        /// </summary>
        private static CameraShake m_Instance;
        public static CameraShake Instance { get { return m_Instance; } }

        public float shakeLerpSpeed;

        [Header("Shooting")]
        public float attackIntensity;
        public float attackDecay;

        [Space]
        [Header("Take damage")]
        public float takeDamageIntensity;
        public float takeDamageDecay;

        public Transform objectToShake;
        private Vector3 m_Origin;
        private float m_ShakeIntensity;
        private float m_ShakeDecay;

        private bool m_ScreenshakeEnabled;

        private void Awake()
        {
            m_Instance = this;

            // Finding offset based on screenratio
            Vector3 tmpOffset = Vector3.zero;
            // Both values are cast to float so the division is not integer division. For example,
            // 1280x1024 gives 1.25, which picks the first offset. A ratio that matches none of the
            // three cases keeps a zero offset.
            float ratio = (float)Screen.currentResolution.width / (float)Screen.currentResolution.height;
            if (Mathf.Abs(ratio - 1.25f) < 0.01f)
            {
                tmpOffset = new Vector3(0, 1.2f, -4);
            }
            else if (Mathf.Abs(ratio - 1.33f) < 0.01f)
            {
                tmpOffset = new Vector3(0, 1f, -3);
            }
            else if (Mathf.Abs(ratio - 1.5f) < 0.01f)
            {
                tmpOffset = new Vector3(0, 1f, -1);
            }


            // This is the resting position that every shake moves around and that Update returns
            // to.
            m_Origin = objectToShake.localPosition + tmpOffset;

            // Missing or 1 counts as enabled; any other stored value disables the shake.
            m_ScreenshakeEnabled = PlayerPrefs.GetInt("QualitySettingScreenshake", 1) == 1 ? true : false;
        }

        private void OnEnable()
        {
            PlayerAttack.OnAttack += HandlePlayerAttack;
            PlayerHealth.OnPlayerTakeDamage += HandlePlayerTakeDamage;
            UISettings.OnSettingScreenshakeChanged += ToggleScreenShake;
        }

        private void OnDisable()
        {
            PlayerAttack.OnAttack -= HandlePlayerAttack;
            PlayerHealth.OnPlayerTakeDamage -= HandlePlayerTakeDamage;
            UISettings.OnSettingScreenshakeChanged -= ToggleScreenShake;
        }

        private void ToggleScreenShake(bool isEnabled)
        {
            Debug.Log("Setting screenshake: " + isEnabled);
            m_ScreenshakeEnabled = isEnabled;
        }

        private void HandlePlayerAttack()
        {
            Shake(attackIntensity, attackDecay);
        }

        private void HandlePlayerTakeDamage()
        {
            Shake(takeDamageIntensity, takeDamageDecay);
        }

        private void Update()
        {
            // While disabled, the intensity does not decay and the position is not reset. A shake
            // started while disabled therefore plays once the setting is turned back on.
            if (!m_ScreenshakeEnabled)
                return;

            if (m_ShakeIntensity > 0)
            {
                // Each frame moves a fraction (shakeLerpSpeed times deltaTime) of the way toward a
                // random point within a sphere whose radius is the current intensity.
                objectToShake.localPosition = Vector3.Lerp(objectToShake.localPosition, m_Origin + (Random.insideUnitSphere * m_ShakeIntensity), shakeLerpSpeed * Time.deltaTime);

                // Decay is linear in seconds. For example, intensity 0.5 with decay 2 reaches zero
                // after about 0.25 s.
                m_ShakeIntensity -= m_ShakeDecay * Time.deltaTime;
            }
            else
            {
                objectToShake.localPosition = m_Origin;
            }
        }

        /// <summary>
        /// Replaces any running shake rather than adding to it.
        /// </summary>
        public void Shake(float intensity, float decay)
        {
            m_ShakeIntensity = intensity;
            m_ShakeDecay = decay;
        }
    }
}
