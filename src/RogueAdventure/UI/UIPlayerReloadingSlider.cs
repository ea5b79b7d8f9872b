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
        /// arg1 is used as the reloading flag, and arg2 is the time handed to the drain animation.
        /// </summary>
        void HandleReload(bool arg1, float arg2)
        {
            StopAllCoroutines();
            if (arg1)
            {
                imageReload.gameObject.SetActive(true);
                StartCoroutine(ReloadAnimation(arg2));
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
