/*
 * Runs an experience orb that is thrown upward on spawn and becomes collectable after a delay.
 * Once collectable, Update collects it when the current player is within 3 units. Other code can
 * also collect it through Collect, optionally without the normal effect. Collecting destroys the
 * orb at once and, if a HUD effect prefab is set, flies an icon to the experience tracker. The
 * reward is added only when that icon's animation ends.
 */
using System;
using UnityEngine;
using NORTEZA;
using NORTEZA.Helpers;
using NORTEZA.Helpers.TriggerEvents;
using RogueAdventure.UI;

namespace RogueAdventure.Objects
{
    public class ExperienceOrb : MonoBehaviour, ICollectable, ITriggerEventListener
    {
        public GameObject collectedEffect;
        public GameObject collectedSilentEffect;
        /// <summary>
        /// Lifetime in seconds of whichever collect effect is spawned.
        /// </summary>
        public float collectedEffectDestroyTime;
        public float timeBeforeCollectable;
        public int minExperience;
        public int maxExperience;
        public float forceMin;
        public float forceMax;
        public float randomRange;
        public GameObject experienceUIEffect;

        /// <summary>
        /// Set only by SetCollectable; Collect refuses to run until it is true, and that includes
        /// calls made by other scripts.
        /// </summary>
        private bool m_IsCollectable;
        private Rigidbody m_Rigidbody;



        void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        void Start()
        {
            // The offsets spread the throw sideways: with randomRange 0.5 each of x and z falls in
            // [-0.5, 0.5], while y is always 1.
            var valueX = UnityEngine.Random.Range(-randomRange, randomRange);
            var valueZ = UnityEngine.Random.Range(-randomRange, randomRange);
            // The target minus the position leaves the direction (valueX, 1, valueZ), which is
            // then scaled by a random strength between forceMin and forceMax.
            m_Rigidbody.AddForce((new Vector3(transform.position.x + valueX, transform.position.y + 1, transform.position.z + valueZ) - transform.position) * UnityEngine.Random.Range(forceMin, forceMax), ForceMode.Impulse);

            // Invoke calls SetCollectable by name after timeBeforeCollectable seconds.
            Invoke("SetCollectable", timeBeforeCollectable);
        }

        void Update()
        {
            if (!IsCollectable()) return;
            if (Singleton<GameMaster>.Instance != null && Singleton<GameMaster>.Instance.CurrentPlayer != null)
            {
                float distance = (Singleton<GameMaster>.Instance.CurrentPlayer.transform.position - transform.position).magnitude;
                // Distance is measured in 3D from the player's transform, so height differences
                // count too.
                if (distance <= 3)
                {
                    Collect();
                }
            }
        }

        void SetCollectable() { m_IsCollectable = true; }

        public void Collect(bool silently = false)
        {
            if (!m_IsCollectable) return;

            if (experienceUIEffect != null)
            {
                // The orb's world position is converted to a viewport point and used as both
                // anchors, so the UI icon starts where the orb appears on screen.
                Vector2 viewportPosition = UnityEngine.Camera.main.WorldToViewportPoint(transform.position);
                var go = Instantiate(experienceUIEffect);
                go.transform.SetParent(Singleton<UIHUDCanvas>.Instance.rtEffects);
                go.transform.localScale = Vector3.one;
                var uiEffectRect = go.transform as RectTransform;
                uiEffectRect.anchorMin = viewportPosition;
                uiEffectRect.anchorMax = viewportPosition;
                // First moves the icon over 1 second to the tracker's viewport point. Its callback
                // then scales it from 1.4 to zero over 0.15 seconds and only then adds one vaccine
                // and destroys the icon. The callbacks use only the UI element, so the orb itself
                // can be destroyed right away.
                Singleton<UIAnimationHelper>.Instance.AnimateUIElementViewportPoint(uiEffectRect, viewportPosition,
                        UnityEngine.Camera.main.ScreenToViewportPoint(Singleton<UIHUDCanvas>.Instance.rtExperienceEffectTracker.position), 1f, () =>
                        {
                            Singleton<UIAnimationHelper>.Instance.AnimateUIElementScale(uiEffectRect, Vector2.one * 1.4f, Vector2.zero, 0.15f, () =>
                                {
                                    Singleton<GameMaster>.Instance.CurrentSessionAttributes.AddVaccine(1);
                                    Destroy(uiEffectRect.gameObject);
                                });
                        }, false);
            }

            // Only the world-space effect differs between silent and normal collection; the HUD
            // icon and the reward are the same.
            if (silently)
            {
                if (collectedSilentEffect != null)
                {
                    var go = Instantiate(collectedSilentEffect, transform.position, Quaternion.identity);
                    Destroy(go, collectedEffectDestroyTime);
                }
            }
            else
            {
                if (collectedEffect != null)
                {
                    var go = Instantiate(collectedEffect, transform.position, Quaternion.identity);
                    Destroy(go, collectedEffectDestroyTime);
                }
            }

            Destroy(gameObject);
        }

        public bool IsCollectable()
        {
            return m_IsCollectable;
        }

        public void OnTriggerEventEnter(Collider col) { }

        public void OnTriggerEventExit(Collider col) { }
    }
}
