/*
 * Moves UI values over time with coroutines run on this object: a RectTransform's scale, its
 * anchored position or its viewport point (both anchors), and a slider's value, where step is
 * seconds per unit of value. Each ends on the target value and then calls done; the viewport
 * animation can also destroy its element afterwards. Time is unscaled, so a window shown while
 * the game is paused still slides in.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace NORTEZA.Helpers
{
    public class UIAnimationHelper : Singleton<UIAnimationHelper>
    {
        public void AnimateUIElementScale(RectTransform element, Vector2 from, Vector2 to, float time, Action done = null)
        {
            StartCoroutine(Animate(element, time, t =>
            {
                Vector2 scale = Vector3.Lerp(from, to, t);
                element.localScale = new Vector3(scale.x, scale.y, element.localScale.z);
            }, done));
        }

        public void AnimateUIElementPosition(RectTransform element, Vector2 from, Vector2 to, float time, Action done = null)
        {
            StartCoroutine(Animate(element, time, t =>
            {
                element.anchoredPosition = Vector3.Lerp(from, to, t);
            }, done));
        }

        public void AnimateUIElementViewportPoint(RectTransform element, Vector2 from, Vector2 to, float time, Action done, bool destroyWhenDone)
        {
            StartCoroutine(Animate(element, time, t =>
            {
                Vector2 point = Vector3.Lerp(from, to, t);
                element.anchorMin = point;
                element.anchorMax = point;
            }, () =>
            {
                if (done != null)
                {
                    done();
                }

                if (destroyWhenDone)
                {
                    Destroy(element.gameObject);
                }
            }));
        }

        public void AnimateUISliderValue(Slider slider, float from, float to, float step, Action done)
        {
            StartCoroutine(Animate(slider, Mathf.Abs(to - from) * step, t =>
            {
                slider.value = Mathf.Lerp(from, to, t);
            }, done));
        }

        private IEnumerator Animate(Component element, float time, Action<float> apply, Action done)
        {
            float elapsed = 0f;

            while (elapsed < time)
            {
                apply(elapsed / time);

                yield return null;

                if (element == null)
                {
                    yield break;
                }

                elapsed += Time.unscaledDeltaTime;
            }

            apply(1f);

            if (done != null)
            {
                done();
            }
        }
    }
}
