/*
 * Player component that, during fixed updates, gathers the colliders within interactDistance of
 * the player and collects each one carrying an ICollectable component that reports itself
 * collectable.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class PlayerActions : PlayerComponent
    {
        public float interactDistance;
        private float m_InteractCheckInterval = 1;
        private float m_LastInteractCheck;

        private Collider[] m_InteractionCheckColliders;

        private IInteractable m_ActiveInteractObject;

        protected override void Awake()
        {
            base.Awake();

            // Seeds the timestamp the interval check compares against.
            m_LastInteractCheck = Time.time;
        }

        private void FixedUpdate()
        {
            HandleObjectInteraction();
        }

        private void HandleObjectInteraction()
        {
            if (m_LastInteractCheck + m_InteractCheckInterval > Time.time)
            {
                m_LastInteractCheck = Time.time;
                m_InteractionCheckColliders = Physics.OverlapSphere(transform.position, interactDistance);

                for (int i = 0; i < m_InteractionCheckColliders.Length; i++)
                {
                    // Colliders without an ICollectable component yield null and are skipped; an
                    // object with several colliders in range may be offered more than once.
                    var interactObj = m_InteractionCheckColliders[i].GetComponent(typeof(ICollectable)) as ICollectable;
                    if (interactObj != null && interactObj.IsCollectable())
                    {
                        interactObj.Collect();
                    }
                }
            }
        }
    }
}
