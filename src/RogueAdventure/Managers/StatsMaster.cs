/*
 * Tallies per-run statistics by listening to game-wide static events, subscribing in OnEnable and
 * unsubscribing in OnDisable. A game-initialized event resets every counter and creates fresh
 * unlock lists. Game-ended and game-resumed toggle the flag that lets Update add up play time.
 * Enemy deaths, vaccine changes and card or character unlocks each bump their own tally. The
 * unlock lists are created only by the game-start handler, so the getters and unlock handlers
 * depend on that event having fired first.
 */
using System;
using System.Collections.Generic;
using RogueAdventure.Cards;
using RogueAdventure.Enemies;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Managers
{
    public class StatsMaster : MonoBehaviour
    {
        public float gameTime;
        public int enemiesKilled;
        public int vaccineCollected;
        public int vaccineUsed;

        private List<Card> m_UnlockedCards;
        private List<GameMaster.PlayerCharacters> m_UnlockedCharacters; 

        /// <summary>
        /// Gates the per-frame time count, so time between game end and resume is not counted.
        /// </summary>
        private bool m_GameRunning; 

        private void OnEnable()
        {
            GameMaster.OnGameInitialized += HandleGameStart;
            GameMaster.OnGameEnded += HandleGameEnd;
            GameMaster.OnGameResumed += HandleGameResumed;
            EnemyHealth.OnEnemyDeath += HandleEnemyDeath;
            SessionAttributes.OnVaccineAdded += HandleVaccineAdded;
            SessionAttributes.OnVaccineReduced += HandleVaccineReduced;
            Card.OnCardUnlocked += HandleCardUnlock;
            GameMaster.OnCharacterUnlocked += HandleCharacterUnlock;
        }

        private void OnDisable()
        {
            GameMaster.OnGameInitialized -= HandleGameStart;
            GameMaster.OnGameEnded -= HandleGameEnd;
            GameMaster.OnGameResumed -= HandleGameResumed; 
             EnemyHealth.OnEnemyDeath -= HandleEnemyDeath;
            SessionAttributes.OnVaccineAdded -= HandleVaccineAdded;
            SessionAttributes.OnVaccineReduced -= HandleVaccineReduced;
            Card.OnCardUnlocked -= HandleCardUnlock;
            GameMaster.OnCharacterUnlocked -= HandleCharacterUnlock;
        }

        private void Update()
        {
            if (m_GameRunning)
                gameTime += Time.deltaTime; 
        }

        public List<Card> GetUnlockedCards()
        {
            // Returns the list object itself, so callers see later unlocks and any change they
            // make affects this tally.
            return m_UnlockedCards;
        }

        public List<GameMaster.PlayerCharacters> GetUnlockedCharacters()
        {
            return m_UnlockedCharacters;
        }

        private void HandleGameStart()
        {
            gameTime = 0;
            enemiesKilled = 0;
            vaccineCollected = 0;
            vaccineUsed = 0;
            m_UnlockedCards = new List<Card>();
            m_UnlockedCharacters = new List<GameMaster.PlayerCharacters>();
            m_GameRunning = true; 
        }

        private void HandleGameEnd()
        {
            m_GameRunning = false; 
        }

        private void HandleGameResumed()
        {
            m_GameRunning = true;
        }


        private void HandleEnemyDeath(Vector3 position)
        {
            enemiesKilled++;
        }

        private void HandleVaccineAdded(int amount)
        {
            // Adds each amount gained, so this counts everything collected during the run, not the
            // current balance.
            vaccineCollected += amount; 
        }

        private void HandleVaccineReduced(int amount)
        {
            vaccineUsed += amount;
        }

        private void HandleCardUnlock(Card unlockedCard)
        {
            // Contains keeps each card at most once even if its unlock event fires again.
            if(!m_UnlockedCards.Contains(unlockedCard))
                m_UnlockedCards.Add(unlockedCard); 
        }

        private void HandleCharacterUnlock(GameMaster.PlayerCharacters unlockedCharacter)
        {
            if (!m_UnlockedCharacters.Contains(unlockedCharacter))
                m_UnlockedCharacters.Add(unlockedCharacter); 
        }
    }
}
