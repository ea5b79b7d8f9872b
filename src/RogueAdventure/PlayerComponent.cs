/*
 * Base class for player behaviours: on Awake it takes Rewired player 0 and applies the current
 * session attributes at once, so subclasses start in sync before any change event arrives. While
 * enabled it forwards the static attribute-change and HUD-loaded events, and each frame, to
 * virtual hooks. Subclasses override the Do methods and must call base Awake, OnEnable and
 * OnDisable to keep this wiring.
 */
using UnityEngine;
using Rewired;
using RogueAdventure.UI;

namespace RogueAdventure
{
    public class PlayerComponent : MonoBehaviour
    {
        protected Rewired.Player m_Player;

        protected virtual void Awake()
        {
            m_Player = ReInput.players.GetPlayer(0);

            HandleAttributeChange(GameMaster.Instance.CurrentSessionAttributes);
        }

        protected virtual void OnEnable()
        {
            SessionAttributes.OnSessionAttributesChanged += HandleAttributeChange;
            UIHUDCanvas.OnHUDLoaded += HandleHUDLoaded;
        }

        protected virtual void OnDisable()
        {
            SessionAttributes.OnSessionAttributesChanged -= HandleAttributeChange;
            UIHUDCanvas.OnHUDLoaded -= HandleHUDLoaded;
        }

        private void Update()
        {
            // Skips the per-frame hook until a Rewired player has been resolved.
            if (this.m_Player == null)
            {
                return;
            }
            DoUpdate();
        }

        protected virtual void DoUpdate()
        {
        }

        private void HandleAttributeChange(SessionAttributes attributes)
        {
            DoHandleAttributeChange(attributes);
        }

        private void HandleHUDLoaded()
        {
            DoHandleHUDLoaded();
        }

        protected virtual void DoHandleAttributeChange(SessionAttributes attributes)
        {
        }

        protected virtual void DoHandleHUDLoaded()
        {
        }
    }
}
