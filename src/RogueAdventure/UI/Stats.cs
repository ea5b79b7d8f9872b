/*
 * Runs the end-of-run summary screen. Awake banks the collected vaccine, fills the run totals and
 * wires the continue button, and Start fills the attribute texts. Once the reveal is triggered,
 * unlocked cards pop in one by one, then active items, and only then can continue be clicked.
 * Continue either opens the card unlocker or raises the drop chance by tier, and every path saves
 * and starts a new game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NORTEZA;
using NORTEZA.Helpers;
using RogueAdventure.Managers;
using RogueAdventure.Cards;
using UnityEngine.EventSystems;

namespace RogueAdventure.UI
{
    public class Stats : MonoBehaviour
    {
        public GameObject cardUnlockPrefab;
        public GameObject characterUnlockPrefab;
        public GameObject itemPrefab;

        public RectTransform unlockHolder;

        public RectTransform itemHolder;

        public Button buttonContinue;

        [Header("Stats")]
        public Text textTime;
        public Text textVaccineCollected;
        public Text textVaccineUsed;
        public Text textKills;
        public Text textDamage;
        public Text textDamageMultiplier;
        public Text textCrit;
        public Text textMovementSpeed;
        public Text textCapacity;

        private void Awake()
        {
            StatsMaster statsMaster = GameMaster.Instance.GetComponent<StatsMaster>();
            // Credits this run's collected vaccine to the player as soon as the screen opens,
            // whichever continue path is taken later.
            GameMaster.Instance.Player.StoreVaccine(statsMaster.vaccineCollected);

            // Continue stays disabled until ShowItemsRoutine finishes, and clearing old listeners
            // keeps exactly one handler on the button.
            buttonContinue.interactable = false;
            buttonContinue.onClick.RemoveAllListeners();
            buttonContinue.onClick.AddListener(() => {
                var rng = new System.Random();
                // A player without a first unlock always enters this branch. Otherwise Next(0,
                // 100) yields 0 to 99 and passes when it is at most DropChance, so DropChance 10
                // passes on 11 of 100 values.
                if (GameMaster.Instance.Player.HasFirstUnlock == false || rng.Next(0, 100) <= GameMaster.Instance.Player.DropChance)
                {
                    // With no locked cards left, a passed roll falls back to the same drop-chance
                    // increase as a failed one.
                    if (CardMaster.Instance.GetLockedCards().Count > 0)
                    {
                        var unlocker = GameMaster.Instance.unlocker;
                        // Only a successful unlock resets the drop chance, but every result saves
                        // and starts a new game.
                        unlocker.Initialize((Unlocker.Result result) =>
                        {
                            if (result == Unlocker.Result.Collected)
                            {
                                GameMaster.Instance.Player.ResetDropChance();
                            }
                            GameMaster.Instance.SaveGame();
                            GameMaster.Instance.StartNewGame();
                        }, true);
                        unlocker.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        // The bonus grows with the tier reached: tier 3 adds 5, tier 7 adds 10,
                        // tier 12 adds 15, and tier 15 or above adds 50.
                        var tierNumber = GameMaster.Instance.CurrentTierNumber;
                        if (tierNumber < 5)
                        {
                            GameMaster.Instance.Player.IncreaseDropScreenChance(5);
                        }
                        else if (tierNumber < 10)
                        {
                            GameMaster.Instance.Player.IncreaseDropScreenChance(10);
                        }
                        else if (tierNumber < 15)
                        {
                            GameMaster.Instance.Player.IncreaseDropScreenChance(15);
                        }
                        else
                        {
                            GameMaster.Instance.Player.IncreaseDropScreenChance(50);
                        }
                        GameMaster.Instance.SaveGame();
                        GameMaster.Instance.StartNewGame();
                    }
                }
                else
                {
                    var tierNumber = GameMaster.Instance.CurrentTierNumber;
                    if (tierNumber < 5)
                    {
                        GameMaster.Instance.Player.IncreaseDropScreenChance(5);
                    }
                    else if (tierNumber < 10)
                    {
                        GameMaster.Instance.Player.IncreaseDropScreenChance(10);
                    }
                    else if (tierNumber < 15)
                    {
                        GameMaster.Instance.Player.IncreaseDropScreenChance(15);
                    }
                    else
                    {
                        GameMaster.Instance.Player.IncreaseDropScreenChance(50);
                    }
                    GameMaster.Instance.SaveGame();
                    GameMaster.Instance.StartNewGame();
                }
            });

            if (statsMaster != null)
            {
                // Only the hours, minutes and seconds components are shown, e.g. 3725 seconds
                // becomes "1h 2min 5sec".
                TimeSpan timeSpan = TimeSpan.FromSeconds(statsMaster.gameTime);
                textTime.text = string.Format("{0}h {1}min {2}sec", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                textVaccineCollected.text = statsMaster.vaccineCollected.ToString();
                textVaccineUsed.text = statsMaster.vaccineUsed.ToString();
                textKills.text = statsMaster.enemiesKilled.ToString();
            }
        }

        void Start()
        {
            SessionAttributes sessionSettings = GameMaster.Instance.CurrentSessionAttributes;
            textDamage.text = sessionSettings.ProjectileDamageMin + "/" + sessionSettings.ProjectileDamageMax;
            textDamageMultiplier.text = sessionSettings.DamageMultiplier.ToString();
            // Crit chance is a fraction scaled to a percentage with at most one decimal, e.g.
            // 0.125 becomes "12.5%".
            textCrit.text = (sessionSettings.CritChance * 100d).ToString("#.#") + "%";
            textMovementSpeed.text = sessionSettings.MovementSpeed.ToString("#.##");
            textCapacity.text = sessionSettings.PowerCapacity.ToString();
        }

        IEnumerator ShowUnlocksRoutine()
        {
            // One zero-scaled entry is created per unlocked card so each can grow into view later.
            List<Card> unlockedCards = GameMaster.Instance.GetComponent<StatsMaster>().GetUnlockedCards();

            for (int i = 0; i < unlockedCards.Count; i++)
            {
                var go = Instantiate(cardUnlockPrefab);
                go.transform.SetParent(unlockHolder);
                go.transform.localScale = Vector3.zero;
            }

            // Child i is paired with unlockedCards[i], so unlockHolder must start empty for
            // entries and cards to line up.
            for (int i = 0; i < unlockHolder.childCount; i++)
            {
                var unlock = unlockHolder.GetChild(i);
                StatsUnlock unlockStatsComp = unlock.GetComponent<StatsUnlock>();
                if (unlockStatsComp != null)
                {
                    unlockStatsComp.SetContent(unlockedCards[i]);
                }

                // Each entry scales up over 0.5 s while the next starts 0.45 s later, so
                // consecutive pop-ins overlap slightly.
                UIAnimationHelper.Instance.AnimateUIElementScale(unlockHolder.GetChild(i) as RectTransform, Vector2.zero, Vector2.one, 0.5f);

                yield return new WaitForSeconds(0.45f);
            }

            StartCoroutine(ShowItemsRoutine());
        }

        IEnumerator ShowItemsRoutine()
        {
            // This uses the same build-then-animate pattern as the unlocks, with one icon per
            // active card indexed against itemHolder's children, so itemHolder must also start
            // empty.
            List<Card> activeCards = CardMaster.Instance.GetActiveCards();

            for (int i = 0; i < activeCards.Count; i++)
            {
                var go = Instantiate(itemPrefab);
                go.transform.SetParent(itemHolder);
                go.transform.localScale = Vector3.zero;
            }

            for (int i = 0; i < itemHolder.childCount; i++)
            {
                var card = itemHolder.GetChild(i);

                card.GetComponent<Image>().sprite = activeCards[i].icon;

                UIAnimationHelper.Instance.AnimateUIElementScale(card.transform as RectTransform, Vector2.zero, Vector2.one, 0.25f);

                yield return new WaitForSeconds(0.25f);
            }

            // Continue becomes usable only here, after every item has appeared, and selecting it
            // lets keyboard or gamepad input press it directly.
            buttonContinue.interactable = true;

            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(buttonContinue.gameObject);
            }
        }

        /// <summary>
        /// This starts the whole reveal sequence, and without a call to it the continue button
        /// never becomes interactable.
        /// </summary>
        public void AnimationEvent_ShowUnlocks()
        {
            StartCoroutine(ShowUnlocksRoutine());
        }
    }
}
