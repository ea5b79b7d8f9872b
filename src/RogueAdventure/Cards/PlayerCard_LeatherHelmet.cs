/*
 * On every player damage event, sends one to four HUD effects from the player's on-screen position
 * to the experience tracker, and each one adds a small random amount of vaccine when it arrives.
 * The damage handler starts a coroutine that spawns the effects 0.05 seconds apart. Each effect
 * runs a move animation and then a shrink animation, and only the final callback grants vaccine
 * and destroys the effect.
 */
using System.Collections;
using NORTEZA;
using NORTEZA.Helpers;
using RogueAdventure.UI;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_LeatherHelmet : PlayerCard
    {
        public GameObject experienceUIEffect;
        
        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.LeatherHelmet;
        }
        
        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            PlayerHealth.OnPlayerTakeDamage += HandleDamageTaking;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            PlayerHealth.OnPlayerTakeDamage -= HandleDamageTaking;
        }

        private void HandleDamageTaking()
        {
            if (experienceUIEffect != null)
            {
                // If the effect prefab is unset, no coroutine starts, so this hit grants no
                // vaccine either.
                StartCoroutine(GiveVaccine());
            }
        }
        
        private IEnumerator GiveVaccine()
        {
            // Converts the player's world position to a 0–1 viewport point and uses it as both
            // anchors, so the effect starts over the player whatever the screen size.
            Vector2 viewportPoint = UnityEngine.Camera.main.WorldToViewportPoint(transform.position);
            // Integer Random.Range excludes the upper bound, so each hit sends 1 to 4 effects.
            int effects = Random.Range(1, 5);
            
            for (int i = 0; i < effects; i++)
            {
                GameObject uiEffect = Instantiate(experienceUIEffect);
                uiEffect.transform.SetParent(Singleton<UIHUDCanvas>.Instance.rtEffects);
                // Reset after reparenting, because SetParent keeps world scale by default and can
                // leave the effect scaled by the canvas.
                uiEffect.transform.localScale = Vector3.one;

                RectTransform uiEffectRect = uiEffect.transform as RectTransform;
                uiEffectRect.anchorMin = viewportPoint;
                uiEffectRect.anchorMax = viewportPoint;

                Singleton<UIAnimationHelper>.Instance.AnimateUIElementViewportPoint(uiEffectRect, viewportPoint, UnityEngine.Camera.main.ScreenToViewportPoint(Singleton<UIHUDCanvas>.Instance.rtExperienceEffectTracker.position), 1f,
                    () =>
                    {
                        Singleton<UIAnimationHelper>.Instance.AnimateUIElementScale(uiEffectRect, Vector2.one * 1.4f, Vector2.zero, 0.15f, () =>
                        {
                            // Each effect grants 1 to 9 vaccine, so a single hit yields between 1
                            // and 36 in total.
                            Singleton<GameMaster>.Instance.CurrentSessionAttributes.AddVaccine(Random.Range(1, 10));
                            Destroy(uiEffectRect.gameObject);
                        });
                    }, false);

                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}
