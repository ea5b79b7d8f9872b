/*
 * Turns the outline to aimedOutlineColor when aimed at and resets it after half a second. While
 * the aimed colour is showing, every call is ignored, including Aim(false).
 */
using UnityEngine;

namespace RogueAdventure
{
    public class HighlightWhenAimed : MonoBehaviour, IAimable 
    {
        public Renderer characterRenderer;
        public Color defaultOutlineColor;
        public Color aimedOutlineColor;

        bool m_AimedOutline;

        public void Aim(bool aimed)
        {
            if (m_AimedOutline)
            {
                return;
            }
            
            if (aimed)
            {
                m_AimedOutline = true;
                characterRenderer.material.SetColor("_OutlineColor", aimedOutlineColor);
                Invoke("SetOutlineToDefault", 0.5f);
            }
            else
            {
                characterRenderer.material.SetColor("_OutlineColor", defaultOutlineColor);
            }
        }

        void SetOutlineToDefault()
        {
            // The flag is cleared first so that the guard in Aim does not block the reset to the
            // default colour.
            m_AimedOutline = false;
            Aim(false);
        }
    }
}
