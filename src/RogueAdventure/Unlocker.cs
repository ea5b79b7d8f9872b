/*
 * Runs the post-run reward screen. On enable it hides the controls, fades in a backdrop,
 * optionally counts up newly banked vaccine, and then fills a slider toward the unlock price. When
 * that sequence ends it offers a rewarded video if one is ready, and a finished video starts a
 * reel over the locked cards that settles on one and unlocks it. Initialize must be called to wire
 * the continue button, which reports through the caller's callback whether a card was collected.
 * The coroutines chain through completion callbacks, so each stage starts only after the previous
 * one finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using NORTEZA.Helpers;
using NORTEZA;
using RogueAdventure.Managers;
using RogueAdventure.Cards;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System.Collections;
using DG.Tweening;

namespace RogueAdventure
{

    public class Unlocker : MonoBehaviour
    {

        [Header("Parts")]
        public Image imageBackgroundImage;
        public Image imageBackgroundColor;
        public Image cardIconImage;
        public Button buttonUnlockAd;
        public Button buttonUnlockVaccine;
        public Slider sliderUnlockVaccine;
        public Text textMeta;
        public Text textUnlockedInfo;
        public Text textContinueButton;
        public Text textVaccineCollected;
        public GameObject vaccineCollectedObj;
        public Image imageCardIconBackground;
        public Button buttonContinue;

        private StatsMaster statsMaster;
        private bool showVaccine = false;
        /// <summary>
        /// Price of one unlock in vaccine. It is also the slider's maximum, so any total at or
        /// above it fills the bar.
        /// </summary>
        private int costPerUnlock = 2500;

        /// <summary>
        /// Read by the continue button. Initialize resets it, and only a finished DoUnlock sets it
        /// to Collected.
        /// </summary>
        Result currentResult = Result.NotCollected;

        public enum Result
        {
            Collected,
            NotCollected
        }

        void Awake()
        {
            statsMaster = GameMaster.Instance.GetComponent<StatsMaster>();
        }

        /// <summary>
        /// Removing earlier listeners keeps repeated calls from stacking callbacks. The lambda
        /// reads currentResult when clicked, not when wired, so a reveal that completed before the
        /// click reports Collected.
        /// </summary>
        public void Initialize(Action<Result> callback, bool showVaccine)
        {
            this.showVaccine = showVaccine;

            currentResult = Result.NotCollected;
            buttonContinue.onClick.RemoveAllListeners();
            buttonContinue.onClick.AddListener(() =>
            {
                if (callback != null)
                    callback(currentResult);
            });
        }

        /// <summary>
        /// The text and backdrop alpha are zeroed first so every showing starts transparent. The
        /// backdrop reaches 0.7 alpha in 0.2 s, then either the vaccine count-up or a punch on the
        /// icon background runs, then the slider fill, which finally invokes callback.
        /// </summary>
        private void Animation(Action callback)
        {
            var metaColor = textMeta.color;
            metaColor.a = 0f;
            textMeta.color = metaColor;

            var backgroundColor = imageBackgroundColor.color;
            backgroundColor.a = 0f;

            buttonUnlockVaccine.gameObject.SetActive(false);
            buttonUnlockAd.gameObject.SetActive(false);
            sliderUnlockVaccine.gameObject.SetActive(false);

            imageBackgroundColor.color = backgroundColor;
            imageBackgroundColor.DOFade(0.7f, 0.2f).OnComplete(() =>
            {
                if (showVaccine)
                {
                    StartCoroutine(AnimateCollectedVaccine(() =>
                    {
                        vaccineCollectedObj.SetActive(false);
                        textMeta.DOFade(1f, 0.1f);

                        StartCoroutine(AnimateUnlockWithVaccineSlider(callback));
                    }));
                }
                else
                {
                    textMeta.DOFade(1f, 0.1f);
                    imageCardIconBackground.rectTransform.DOPunchScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f, 10, 1f).OnComplete(() =>
                    {
                        StartCoroutine(AnimateUnlockWithVaccineSlider(callback));
                    });
                }
            });
        }

        /// <summary>
        /// Resets the screen on every showing. The ad button stays locked and continue stays hidden
        /// until the whole intro animation completes.
        /// </summary>
        void OnEnable()
        {
            textUnlockedInfo.text = string.Empty;

            buttonUnlockVaccine.interactable = false;
            buttonUnlockAd.interactable = false;

            buttonUnlockVaccine.gameObject.SetActive(false);

            vaccineCollectedObj.SetActive(false);

            cardIconImage.gameObject.SetActive(false);
            buttonContinue.gameObject.SetActive(false);

            textContinueButton.text = "SKIP";

            Animation(() =>
            {
                // Listeners are replaced each time so a click triggers a single Show call. If no
                // rewarded video is ready, the button stays hidden and only continue is offered.
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    buttonUnlockAd.onClick.RemoveAllListeners();
                    buttonUnlockAd.onClick.AddListener(() =>
                    {
                        var options = new ShowOptions
                        {
                            resultCallback = HandleRewardedVideoResult
                        };
                        Advertisement.Show("rewardedVideo", options);
                    });

                    buttonUnlockAd.interactable = true;
                    buttonUnlockAd.gameObject.SetActive(true);
                }
                else
                {
                    buttonUnlockAd.gameObject.SetActive(false);
                }
                sliderUnlockVaccine.gameObject.SetActive(true);
                buttonContinue.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// Only a finished video grants the unlock. Skipped or failed results leave the screen
        /// unchanged.
        /// </summary>
        private void HandleRewardedVideoResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Unlock();
                    break;
                case ShowResult.Skipped:
                    break;
                case ShowResult.Failed:
                    break;
            }
        }

        /// <summary>
        /// Banks the stored vaccine, then counts the label up from the old total to the new one at
        /// one unit per frame, so 120 newly banked units take 120 frames.
        /// </summary>
        IEnumerator AnimateCollectedVaccine(Action callback)
        {
            int totalVaccineBefore = GameMaster.Instance.Player.TotalVaccineCollected;
            GameMaster.Instance.Player.CollectStoredVaccine();

            int totalVaccineAfter = GameMaster.Instance.Player.TotalVaccineCollected;

            int currentDisplayValue = totalVaccineBefore;
            textVaccineCollected.text = currentDisplayValue.ToString();
            textVaccineCollected.DOFade(1f, 0.05f);

            int difference = totalVaccineAfter - totalVaccineBefore;
            int amountAdded = 0;
            float lerp = (float)amountAdded / difference;

            textVaccineCollected.text = currentDisplayValue.ToString();

            // vaccineCollectedObj appears only after a frame has ended, once the label already
            // shows the starting total.
            yield return new WaitForEndOfFrame();

            vaccineCollectedObj.SetActive(true);

            while (currentDisplayValue < totalVaccineAfter)
            {
                lerp = (float)amountAdded / difference;

                amountAdded++;
                currentDisplayValue++;
                textVaccineCollected.text = currentDisplayValue.ToString();

                yield return null;
            }

            // Set by the tween chain: a 0.15 s punch, then a 1 s delay and a 0.5 s fade. With the
            // wait below, callback fires about 2.65 s after the count ends.
            var canContinue = false;

            textVaccineCollected.rectTransform.DOPunchScale(new Vector3(1.05f, 1.05f, 1.05f), 0.15f, 10, 1f).OnComplete(() =>
            {
                textVaccineCollected.DOFade(0f, 0.5f).OnComplete(() =>
                {
                    canContinue = true;
                }).SetDelay(1f);

            });

            while (canContinue == false)
            {
                yield return null;
            }

            yield return new WaitForSeconds(1f);

            if (callback != null)
                callback();
        }

        /// <summary>
        /// Fills the slider from zero over 0.5 s toward the collected total, capped at
        /// costPerUnlock. With 1000 collected, after 0.25 s the lerp factor is 0.5 and the value is
        /// 500.
        /// </summary>
        IEnumerator AnimateUnlockWithVaccineSlider(Action callback)
        {
            sliderUnlockVaccine.maxValue = costPerUnlock;

            var currentVaccineAmount = GameMaster.Instance.Player.TotalVaccineCollected;

            if (currentVaccineAmount >= costPerUnlock)
                currentVaccineAmount = costPerUnlock;

            var duration = 0.5f;
            while(duration >= 0f)
            {
                sliderUnlockVaccine.value = Mathf.Lerp(0f, currentVaccineAmount, (1f - duration / 0.5f));

                duration -= Time.deltaTime;

                yield return null;
            }

            // The vaccine unlock button appears only when the capped total reaches the full price.
            if(currentVaccineAmount >= costPerUnlock)
                buttonUnlockVaccine.gameObject.SetActive(true);

            if (callback != null)
                callback();

        }

        /// <summary>
        /// Hiding the ad and continue buttons keeps the screen from being left, or a second ad
        /// started, while the reveal runs. DoUnlock shows continue again at the end.
        /// </summary>
        public void Unlock()
        {
            buttonUnlockAd.gameObject.SetActive(false);
            buttonContinue.gameObject.SetActive(false);

            var lockedCards = CardMaster.Instance.GetLockedCards();

            StartCoroutine(DoUnlock(lockedCards));
        }

        /// <summary>
        /// Flashes each locked card's icon in shuffled order and unlocks the last one shown.
        /// </summary>
        IEnumerator DoUnlock(List<Card> cards)
        {
            cards.Shuffle();

            var cardsCount = cards.Count;

            Card cardToPick = null;

            for (var i = 0; i < cards.Count; i++)
            {
                cardIconImage.sprite = cards[i].icon;

                if (!cardIconImage.gameObject.activeSelf)
                    cardIconImage.gameObject.SetActive(true);

                if (i == cards.Count - 1)
                    cardToPick = cards[i];

                // The delay grows with position, which slows the reel. With 10 cards it is 0.01 s
                // for the first, 0.055 s for the sixth and 0.091 s for the last.
                var lerp = Mathf.Lerp(0.01f, 0.1f, (float)i / cardsCount);

                cardIconImage.rectTransform.DOPunchScale(new Vector3(1.05f, 1.05f, 1.05f), lerp, 10, 1f);

                yield return new WaitForSeconds(lerp);

            }

            if (cardToPick == null)
            {
                buttonContinue.gameObject.SetActive(true);
                yield break;
            }

            textUnlockedInfo.text = string.Format("{0}\n\n<size=25>{1}</size>", cardToPick.name, cardToPick.description);

            // The first-unlock flag is consumed only while it is still unset, and always before
            // the card itself is unlocked.
            if (GameMaster.Instance.Player.HasFirstUnlock == false)
            {
                GameMaster.Instance.Player.ConsumeFirstUnlock();
            }

            cardToPick.Unlock(false);

            // From here the continue button reports Collected, and its label changes from SKIP to
            // CONTINUE.
            currentResult = Result.Collected;
            textContinueButton.text = "CONTINUE";

            buttonContinue.gameObject.SetActive(true);
        }


    }

}
