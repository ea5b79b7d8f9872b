/*
 * Fades the screen: alpha moves each frame by speed per second in the direction given to
 * BeginFade, 1 towards black (alpha 1) and -1 back from black (alpha 0), and stays within 0..1.
 * An optional fadeImage covering the screen takes the alpha as its colour's.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NORTEZA.Helpers
{
    public class ScreenFader : MonoBehaviour
    {
        public Image fadeImage;
        public float alpha;

        private int m_FadeDirection;
        private float m_FadeSpeed;

        public void BeginFade(int direction, float speed)
        {
            m_FadeDirection = direction;
            m_FadeSpeed = speed;
        }

        private void Update()
        {
            alpha = Math.Clamp(alpha + m_FadeDirection * m_FadeSpeed * Time.deltaTime, 0f, 1f);

            if (fadeImage != null)
            {
                Color color = fadeImage.color;
                color.a = alpha;
                fadeImage.color = color;
            }
        }
    }
}
