/*
 * Base prompt panel that fills in a title, an info line and an icon. It slides in and out through
 * Animator triggers, and a visibility flag guards them so repeated Show or Hide calls send no
 * extra trigger.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class UIInteractionPanel : MonoBehaviour
    {
        public Text textTitle;
        public Text textBottomInfo;
        public Image imageIcon;

        private Animator m_Anim;
        private bool m_PanelVisible;

        public bool PanelVisible
        {
            get
            {
                return m_PanelVisible;
            }
        }

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
            // The flag starts false, so Hide returns early here and sends no trigger; the starting
            // look comes from the Animator's default state.
            Hide();
        }

        public virtual void SetupPanel(string title, string info, Sprite icon)
        {
            textTitle.text = title;
            textBottomInfo.text = info;

            if(icon != null)
            imageIcon.sprite = icon;
        }

        public void Show()
        {
            if (m_PanelVisible)
                return;

            m_PanelVisible = true;
            m_Anim.SetTrigger("Show");
        }

        public void Hide()
        {
            if (!m_PanelVisible)
                return;

            m_PanelVisible = false;
            m_Anim.SetTrigger("Hide");
        }
    }
}
