/*
 * Picks background music for the active scene and cross-fades to it each time GameMaster reports a
 * scene load, and once in Awake for the starting scene. Each change fades the volume out at 0.5
 * per second, swaps to a randomly picked looping clip and fades back in at the same rate. Going
 * from full volume, that is about two seconds out and two seconds in. Some scenes only fade out
 * and stop. The store scene leaves the current music and any running fade as they are.
 * m_ChangingMusic records whether a fade coroutine is still running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using NORTEZA;

namespace RogueAdventure
{
    public class GameMusic : MonoBehaviour
    {
        [SerializeField]
        public AudioClip[] gameMusic;
        [SerializeField]
        public AudioClip[] darknessMusic;
        [SerializeField]
        public AudioClip[] nuttingerMusic;
        [SerializeField]
        public AudioClip[] minibossMusic;

        private AudioSource m_AudioSource;
        private bool m_ChangingMusic = false;

        void Awake()
        {
            m_AudioSource = GetComponent<AudioSource>();
            HandleSceneChange();
        }

        void OnEnable()
        {
            GameMaster.OnSceneWasLoaded += HandleSceneChange;
        }

        void OnDisable()
        {
            GameMaster.OnSceneWasLoaded -= HandleSceneChange;
        }

        void HandleSceneChange()
        {
            if (m_ChangingMusic && SceneManager.GetActiveScene().name != "store")
            {
                // Stops an unfinished fade at its current volume. The next fade starts from that
                // level, so a fade-out from 0.4 takes about 0.8 seconds.
                StopAllCoroutines();
            }

            switch (SceneManager.GetActiveScene().name)
            {
                case "init":
                case "norteza_logo":
                case "intro":
                case "intro_level":
                case "outro":
                case "home_inside_outro":
                case "deathscene":
                    StartCoroutine(StopMusic());
                    break;
                case "cw_Stonelevel":
                case "cw_Stonelevel2":
                case "cw_flowerboss":
                    StartCoroutine(ChangeMusic(minibossMusic.PickRandom()));
                    break;
                // The store keeps whatever music was already playing.
                case "store":
                    break;
                case "cw_peanutboss":
                    StartCoroutine(ChangeMusic(nuttingerMusic.PickRandom()));
                    break;
                case "cw_darkness":
                    StartCoroutine(ChangeMusic(darknessMusic.PickRandom()));
                    break;
                default:
                    StartCoroutine(ChangeMusic(gameMusic.PickRandom()));
                    break;

            }
        }
        
        IEnumerator ChangeMusic(AudioClip clip)
        {
            m_ChangingMusic = true;

            while (m_AudioSource.volume > 0)
            {
                m_AudioSource.volume -= 0.5f * Time.deltaTime;

                yield return null;
            }

            // Clamps the volume, because the last step can go below zero.
            m_AudioSource.volume = 0;

            m_AudioSource.clip = clip;
            m_AudioSource.loop = true;
            m_AudioSource.Play();

            while (m_AudioSource.volume < 1)
            {
                m_AudioSource.volume += 0.5f * Time.deltaTime;

                yield return null;
            }

            // Clamps the volume, because the last step can go past one.
            m_AudioSource.volume = 1;
            m_ChangingMusic = false;
        }

        IEnumerator StopMusic()
        {
            m_ChangingMusic = true;

            while (m_AudioSource.volume > 0)
            {
                m_AudioSource.volume -= 0.5f * Time.deltaTime;
                yield return null;
            }

            m_AudioSource.volume = 0;
            m_AudioSource.Stop();

            m_ChangingMusic = false;
        }
    }
}
