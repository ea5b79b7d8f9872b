/*
 * Runs the objective as a series of enemy waves and completes it after the last wave is cleared.
 * Awake collects each wave's EnemySpawnPoint children from its spawn parent. The player-spawned
 * event starts the objective, which resets to wave 0 and calls NextWave. NextWave either completes
 * the objective or advances the wave and starts a coroutine. The coroutine shows spawn circles,
 * waits waveSpawnDelay seconds, then spawns and counts enemies. Each death lowers that count until
 * WaveCompleted fires the per-wave event and calls NextWave again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RogueAdventure.UI;
using NORTEZA.Helpers;
using UnityEngine;
using UnityEngine.Events;

namespace RogueAdventure
{
    public class ObjectiveClearWaves : Objective
    {
        public List<WaveData> waves;
        public GameObject spawnCircleEffect;
        public float waveSpawnDelay;

        /// <summary>
        /// Holds the 1-based number of the wave in progress, so waves[m_CurrentWave - 1] is its
        /// data; it is 0 before the first wave.
        /// </summary>
        private int m_CurrentWave;
        private int m_CurrentWaveEnemyCount;

        public UnityEvent OnFirstWaveCompleted;
        public UnityEvent OnSecondWaveCompleted;
        public UnityEvent OnThirdWaveCompleted;

        private UIHUDCanvas m_ActiveHUD;

        [Serializable]
        public class WaveData
        {
            public Transform waveSpawnParent;

            [HideInInspector]
            public List<EnemySpawnPoint> waveSpawnPoints; 
        }

        private void OnEnable()
        {
            GameEvents.OnPlayerSpawned += StartObjective;
            UIHUDCanvas.OnHUDLoaded += HandleHudLoaded; 
        }

        private void OnDisable()
        {
            GameEvents.OnPlayerSpawned -= StartObjective;
            UIHUDCanvas.OnHUDLoaded -= HandleHudLoaded;
        }

        private void Awake()
        {
            for (int i = 0; i < waves.Count; i++)
            {
                waves[i].waveSpawnPoints = new List<EnemySpawnPoint>();
                for (int j = 0; j < waves[i].waveSpawnParent.childCount; j++)
                {
                    EnemySpawnPoint point = waves[i].waveSpawnParent.GetChild(j).GetComponent<EnemySpawnPoint>();
                    if(point != null)
                        waves[i].waveSpawnPoints.Add(point);
                }
            }
        }

        protected override void DoStartObjective()
        {
            base.DoStartObjective();
            m_CurrentWave = 0;
            NextWave();
        }

        protected override void DoCompleteObjective()
        {
            base.DoCompleteObjective();
        }

        private void NextWave()
        {
            Debug.Log(m_CurrentWave + " Total: " + waves.Count);
            // Example with 3 waves: after wave 3 is cleared m_CurrentWave is 3, and 3 >= 3
            // completes the objective instead of spawning.
            if (m_CurrentWave >= waves.Count)
                CompleteObjective();
            else
            {
                m_CurrentWave++;
                SpawnWave();
            }
        }

        private void SpawnWave()
        {
            StartCoroutine(SpawnWaveEnemies());
        }

        private IEnumerator SpawnWaveEnemies()
        {
            m_CurrentWaveEnemyCount = 0;
            var waveSpawns = waves[m_CurrentWave - 1].waveSpawnPoints;
            for (int i = 0; i < waveSpawns.Count; i++)
            {
                GameObject spawnInstance = Instantiate(spawnCircleEffect, waveSpawns[i].transform.position + Vector3.up * 0.1f, Quaternion.Euler(new Vector3(-90, 0, 0)));
                // Circles last one second longer than the spawn delay, so they are still showing
                // when the enemies appear.
                Destroy(spawnInstance, waveSpawnDelay + 1);
            }

            yield return new WaitForSeconds(waveSpawnDelay);
            for (int i = 0; i < waveSpawns.Count; i++)
            {
               // Points whose Spawn returns null get no death handler and do not count toward the
               // wave.
               GameObject go =  waveSpawns[i].Spawn();
                if (go != null)
                {
                    IDamageable dmg = go.GetComponent(typeof (IDamageable)) as IDamageable;
                    dmg.OnDeath += HandleDeath;
                    m_CurrentWaveEnemyCount++;
                }
                  
            }

            // A wave that spawned nothing would never receive a death event, so it is completed
            // here at once.
            if (m_CurrentWaveEnemyCount == 0)
                WaveCompleted();
        }

        private void HandleDeath(IDamageable obj)
        {
            m_CurrentWaveEnemyCount--;
            if (m_CurrentWaveEnemyCount <= 0)
                WaveCompleted();
        }

        private void WaveCompleted()
        {
            // Only waves 1 to 3 have their own events; later waves go straight on to NextWave.
            switch (m_CurrentWave)
            {
                case 1:
                    if (OnFirstWaveCompleted != null)
                        OnFirstWaveCompleted.Invoke();
                    break;
                case 2:
                    if (OnSecondWaveCompleted != null)
                        OnSecondWaveCompleted.Invoke();
                    break;
                case 3:
                    if (OnThirdWaveCompleted != null)
                        OnThirdWaveCompleted.Invoke();
                    break; 
            }
            NextWave();
        }

        private void HandleHudLoaded()
        {
            m_ActiveHUD = Singleton<UIHUDCanvas>.Instance;
        }
    }
}
