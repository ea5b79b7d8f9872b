/*
 * Fades RenderSettings.ambientIntensity from the start value to the target value over
 * intensityLerpTime seconds; SwitchIntensities swaps the two values and replays the fade in
 * reverse.
 */
using UnityEngine;





using NORTEZA;
using NORTEZA.Helpers;



namespace RogueAdventure
{
    public class LevelLightSettings : MonoBehaviour
    {
        public float ambientIntensityStart;
        public float ambientIntensityTarget;
        public float intensityLerpTime;

        private float m_CurrentIntensityLerpTime;

        private void Start()
        {
            RenderSettings.ambientIntensity = ambientIntensityStart;
        }

        private void Update()
        {
            // For example, with start 0.2, target 1 and a time of 2, intensity is 0.6 after 1 s;
            // updates stop once the ratio reaches 1, and Mathf.Lerp clamps any overshoot on the
            // last frame.
            if (m_CurrentIntensityLerpTime / intensityLerpTime < 1f)
            {
                m_CurrentIntensityLerpTime += Time.deltaTime;
                RenderSettings.ambientIntensity = Mathf.Lerp(ambientIntensityStart, ambientIntensityTarget,m_CurrentIntensityLerpTime / intensityLerpTime);
            }
        }

        public void SwitchIntensities()
        {
            float switchTemp = ambientIntensityStart;
            ambientIntensityStart = ambientIntensityTarget;
            ambientIntensityTarget = switchTemp;

            m_CurrentIntensityLerpTime = 0f;
        }
    }
}
