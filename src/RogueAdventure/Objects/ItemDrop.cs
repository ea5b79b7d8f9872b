/*
 * Drops a random card that is not yet activated as a physical pickup thrown up from the spawner.
 * It uses the InteractiveObject base to become the active object when it is the nearest in range,
 * showing or hiding its panel. Pressing Interact while it is active calls DoInteract, which
 * collects it after a 2-second delay. Collecting activates the card, releases the active-object
 * slot and destroys the drop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using NORTEZA.Helpers;
using RogueAdventure.UI;

namespace RogueAdventure.Objects
{
    [RequireComponent(typeof(Rigidbody))]
    public class ItemDrop : InteractiveObject, ICollectable
    {
        public UIInteractionPanelItemDrop uiInteractionPanel;

        private bool m_Collected;
        private Rigidbody m_Rigidbody;
        private Cards.Card m_MyCard;
        private float m_TimeBeforeInteractable;

        /// <summary>
        /// True once the countdown set in Awake has reached zero or below.
        /// </summary>
        private bool m_IsInteractable { get { return m_TimeBeforeInteractable <= 0; } }

        protected override void Awake()
        {
            base.Awake();
            // Set in Awake, not Start, so the delay is in place before the first Update runs.
            m_TimeBeforeInteractable = 2;
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        void Start()
        {
            m_MyCard = Cards.CardMaster.Instance.GetRandomNotActivated();
            // An EMPTY card means none is left to give, so the drop removes itself before any
            // panel setup or throw.
            if (m_MyCard.type == Cards.Card.CardType.EMPTY)
            {
                Destroy(gameObject);
                return;
            }

            uiInteractionPanel.SetupPanel(m_MyCard.name, m_MyCard.description, m_MyCard.icon);

            var valueX = UnityEngine.Random.Range(-1f, 1f);
            // Random.Range accepts reversed float bounds, so z lies between -1 and -0.5 and the
            // drop always moves toward negative z.
            var valueZ = UnityEngine.Random.Range(-0.5f, -1f);
            // The upward part (5 to 7) and the spread are multiplied by one shared factor from 0.5
            // to 1.5, so for example x 0.5, y 6 and a factor of 1.5 give (0.75, 9, z × 1.5).
            m_Rigidbody.AddForce(new Vector3(valueX, UnityEngine.Random.Range(5f, 7f), valueZ) * UnityEngine.Random.Range(0.5f, 1.5f), ForceMode.Impulse);
        }

        protected override void Update()
        {
            base.Update();
            if (m_TimeBeforeInteractable > 0)
            {
                m_TimeBeforeInteractable -= Time.deltaTime;
            }
        }

        public void Collect(bool silently = false)
        {
            m_Collected = true;
            HideInteractionPanel();
            m_MyCard.ActivateCard();
            // Emptying the shared active slot lets another interactive object in range become
            // active on its next Update.
            if (activeObject.Key == this)
                activeObject = new KeyValuePair<IInteractable, float>();
            Destroy(gameObject);
        }

        public bool IsCollectable()
        {
            // Requires all three: this drop is the active object, it has not been collected
            // already, and its 2-second delay is over.
            return IsCurrentlyActiveObject() && !m_Collected && m_IsInteractable;
        }

        protected override void DoInteract()
        {
            if (IsCollectable())
            {
                Collect();
            }
        }

        protected override void DoShowInteractionPanel() { uiInteractionPanel.Show(); }
        protected override void DoHideInteractionPanel() { uiInteractionPanel.Hide(); }
    }
}
