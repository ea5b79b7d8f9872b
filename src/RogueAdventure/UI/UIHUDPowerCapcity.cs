/*
 * Shows the player's power charges as a row of coloured images, and swaps that row for a reload
 * slider while reloading. Both updates come from two static events on PlayerAttack, so a disabled
 * HUD ignores them. A change in capacity rebuilds the row before recolouring it. A mode flag makes
 * the Animator triggers and the visibility swaps fire only on the edges of a reload.
 */
using UnityEngine;
using NORTEZA;
using UnityEngine.UI;

namespace RogueAdventure.UI
{
    public class UIHUDPowerCapcity : MonoBehaviour
    {
        public RectTransform powerAnimationTrans;
        public RectTransform powerHolder;
        public GameObject powerObject;
        public Slider sliderReload;
        public Color powerColorAvailable;
        public Color powerColorUsed;

        /// <summary>
        /// Records which side of the reload transition is on screen, so repeated events with the
        /// same state only update the slider value.
        /// </summary>
        private bool m_InReloadMode = false;
        private Animator m_Anim;

        private void OnEnable()
        {
            PlayerAttack.OnPowerCapacityChanged += HandlePowerCapacityChange;
            PlayerAttack.OnPlayerAttackReload += HandleReload;
        }

        private void OnDisable()
        {
            PlayerAttack.OnPowerCapacityChanged -= HandlePowerCapacityChange;
            PlayerAttack.OnPlayerAttackReload -= HandleReload;
        }

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
        }


        void HandlePowerCapacityChange(int currentPower, int maxPower)
        {
            // The row is rebuilt only when the number of child images differs from the new
            // maximum, for example when the maximum rises from 3 to 4.
            if (powerHolder.childCount != maxPower)
            {
                UpdatePowerCapacity(maxPower);
            }

            for (int i = 0; i < maxPower; i++)
            {
                // Images whose index is below currentPower count as available: with 2 of 4,
                // children 0 and 1 get powerColorAvailable and children 2 and 3 get
                // powerColorUsed.
                // A rebuilt row's old images go only at the end of the frame: the row is the last
                // maxPower children.
                powerHolder.GetChild(powerHolder.childCount - maxPower + i).GetComponent<Image>().color = i < currentPower ? powerColorAvailable : powerColorUsed;
            }
        }

        void UpdatePowerCapacity(int maxPower)
        {
            for (int i = 0; i < powerHolder.childCount; i++)
            {
                Destroy(powerHolder.GetChild(i).gameObject);
            }

            for (int i = 0; i < maxPower; i++)
            {
                powerObject.InstantiateToParent(powerHolder).transform.localScale = Vector3.one;
            }
        }

        void HandleReload(bool isReloading, float currentValue)
        {
            if (isReloading && !m_InReloadMode)
            {
                m_Anim.SetTrigger("Recharge");

                m_InReloadMode = true;
                powerHolder.gameObject.SetActive(false);
                sliderReload.gameObject.SetActive(true);
            }
            else if (!isReloading && m_InReloadMode)
            {
                m_Anim.SetTrigger("RechargeEnd");

                m_InReloadMode = false;
                powerHolder.gameObject.SetActive(true);
                sliderReload.gameObject.SetActive(false);
            }
            // This runs on every event, so the slider tracks progress even when no transition
            // happens.
            sliderReload.value = currentValue;
        }
    }
}
