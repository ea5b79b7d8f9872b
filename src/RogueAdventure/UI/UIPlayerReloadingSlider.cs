/*
 * Shows a radial reload image while PlayerAttack reports reloading, drains it from full to empty
 * over the reported time, and hides it when reloading ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class UIPlayerReloadingSlider : MonoBehaviour
    {
        public Image imageReload;

        private void OnEnable()
        {
            PlayerAttack.OnPlayerAttackReload += HandleReload;
        }

        private void OnDisable()
        {
            PlayerAttack.OnPlayerAttackReload -= HandleReload;
        }

        /// <summary>
        /// isReloading is the reloading flag, and time is handed to the drain animation.
        /// </summary>
        void HandleReload(bool isReloading, float time)
        {
            StopAllCoroutines();
            if (isReloading)
            {
                imageReload.gameObject.SetActive(true);
                StartCoroutine(ReloadAnimation(time));
            }
            else
            {
                imageReload.gameObject.SetActive(false);
            }
        }

        IEnumerator ReloadAnimation(float time)
        {
            float duration = time;
            while (duration >= 0)
            {
                // Fill equals duration/time: with a time of 2 and 0.5 s left, the interpolation
                // factor is 0.75 and the fill is 0.25.
                imageReload.fillAmount = Mathf.Lerp(1, 0, 1 - (duration / time));
                duration -= Time.deltaTime;
                yield return null;
            }
        }
    }
}
