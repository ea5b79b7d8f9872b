using UnityEngine;
using Rewired;
using NORTEZA.Helpers;
using System;
using System.Collections.Generic;

namespace RogueAdventure.Objects
{
    public class InteractiveObject : MonoBehaviour, IInteractable
    {
        public float interactionDistance;

        protected Rewired.Player m_Player;
        private static KeyValuePair<IInteractable, float> m_ActiveObject;
        public static KeyValuePair<IInteractable, float> activeObject
        {
            get { return m_ActiveObject; }
            set
            {
                m_ActiveObject = value;
                // Trigger the event.
                if (OnActiveObjectChanged != null)
                    OnActiveObjectChanged(value.Key);
            }
        }
        public static event Action<IInteractable> OnActiveObjectChanged;

        protected virtual void Awake()
        {
            m_Player = ReInput.players.GetPlayer(0);
        }

        protected virtual void Update()
        {
            // Determine if the player is in the interactive distance
            // If so set the active object
            if (Singleton<GameMaster>.Instance != null && Singleton<GameMaster>.Instance.CurrentPlayer != null)
            {
                float distance = (Singleton<GameMaster>.Instance.CurrentPlayer.transform.position - transform.position).magnitude;

                // Not the active object, try to set it as the active object
                if (activeObject.Key != (IInteractable)this)
                {
                    if (distance > interactionDistance) return;
                    // Set active if there is no obkect, Or It is nearer than the current
                    if (activeObject.Key == null || activeObject.Value > distance)
                    {
                        if (activeObject.Key != null)
                            activeObject.Key.HideInteractionPanel();
                        activeObject = new KeyValuePair<IInteractable, float>(this, distance);
                        activeObject.Key.ShowInteractionPanel();
                    }
                }
                // Make sure this is still active
                else
                {
                    if (distance > interactionDistance)
                    {
                        activeObject.Key.HideInteractionPanel();
                        activeObject = new KeyValuePair<IInteractable, float>();
                        return;
                    }
                    else
                    {
                        activeObject = new KeyValuePair<IInteractable, float>(activeObject.Key, distance);
                    }
                }
            }

            // Check if active interactive object use the object
            if (IsCurrentlyActiveObject() && m_Player.GetButtonDown("Interact"))
            {
                Interact();
            }
        }

        // A removed object, e.g. at a scene change, leaves no stale active object to block the others.
        protected virtual void OnDisable()
        {
            if (IsCurrentlyActiveObject())
                activeObject = new KeyValuePair<IInteractable, float>();
        }

        public void ShowInteractionPanel()
        {
            DoShowInteractionPanel();
        }

        public void HideInteractionPanel()
        {
            DoHideInteractionPanel();
        }

        public void Interact()
        {
            DoInteract();
        }

        protected bool IsCurrentlyActiveObject()
        {
            return activeObject.Key == (IInteractable)this;
        }

        protected virtual void DoShowInteractionPanel() { }
        protected virtual void DoHideInteractionPanel() { }
        protected virtual void DoInteract() { }

    }
}
