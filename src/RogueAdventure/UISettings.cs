/*
 * Presents display, quality, antialiasing, screenshake and volume settings as integer sliders and
 * applies them. Each enable rereads the current values from Screen, QualitySettings and
 * PlayerPrefs, which discards any slider changes that were never applied. Resolution, fullscreen,
 * quality, antialiasing and screenshake are only staged in private fields by their sliders. The
 * Apply button commits them and saves the last two to PlayerPrefs, raising static events when they
 * change. The two volume sliders instead take effect and are saved on every change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using System;
using UnityEngine.Audio;
using NORTEZA;

namespace RogueAdventure
{
    public class UISettings : MonoBehaviour
    {

        [Header("Resolution")]
        // UI
        [Header("UI")]
        [SerializeField]
        public Slider sliderResolution;
        [SerializeField]
        public Text textResolution;
        // Resolution
        private int m_SettingSelectedResolutionIndex;
        /// <summary>
        /// A copy of Screen.resolutions; the resolution slider's value is an index into this list.
        /// </summary>
        private List<Resolution> m_AvailableResolutions;
        [Header("Fullscreen")]
        // UI
        [SerializeField]
        public Slider sliderFullscreen;
        [SerializeField]
        public Text textFullscreen;
        // Fullscreen
        private bool m_SettingIsFullscreen;
        [Header("Quality")]
        // UI
        [SerializeField]
        public Slider sliderQuality;
        [SerializeField]
        public Text textQuality;
        // Quality
        private int m_SettingQualityLevel;

        [Header("Antialiasing")]
        // UI
        [SerializeField]
        public Slider sliderAntialiasing;
        [SerializeField]
        public Text textAntialiasing;
        // Antialiasing
        private int m_SettingAntialiasingQualityPreset;

        [Header("Screenshake")]
        // UI
        [SerializeField]
        public Slider sliderScreenshake;
        [SerializeField]
        public Text textScreenShake;
        // Screenshake
        private bool m_SettingScreenshake;
        /// <summary>
        /// Raised by Apply only when the stored preset differs from the staged one, and it passes
        /// the new preset index (0 to 3).
        /// </summary>
        public static event Action<int> OnAntialiasingQualityChanged;
        /// <summary>
        /// Raised by Apply only when the screenshake flag actually changes, and it passes the new
        /// flag.
        /// </summary>
        public static event Action<bool> OnSettingScreenshakeChanged;

        [Header("GameAudio")]
        // UI
        [SerializeField]
        public Slider sliderGameAudioVolume;
        [SerializeField]
        public Text textGameAudioVolume;
        /// <summary>
        /// Volume on a 0 to 100 scale; it is converted to decibels only when sent to the mixer.
        /// </summary>
        private float m_SettingSFXVolume;

        [Header("GameMusic")]
        // UI
        [SerializeField]
        public Slider sliderGameMusicVolume;
        [SerializeField]
        public Text textGameMusicVolume;
        /// <summary>
        /// The mixer must expose parameters named "GameVolume" and "MusicVolume" for the volume
        /// sliders to have any effect.
        /// </summary>
        public AudioMixer masterMixer;
        private float m_SettingMusicVolume;

        // Apply
        [Space]
        [SerializeField]
        public Button buttonApply;
        
        /// <summary>
        /// Each Init method clears its slider's listeners before adding its own, so enabling the
        /// menu again does not stack duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            InitResolution();

            InitFullscreen();

            InitQuality();

            InitAntialiasing();

            InitScreenshake();

            InitVolume();
            InitApply();
        }
        private void InitResolution()
        {
            // Gather settings
            m_AvailableResolutions = new List<Resolution>();
            for (int i = 0; i < Screen.resolutions.Length; i++)
            {
                Debug.Log("Adding resolution: " + Screen.resolutions[i].ToString());
                m_AvailableResolutions.Add(Screen.resolutions[i]);
            }
            // A match needs equal width, height and refresh rate, and the last match wins. If none
            // matches, the index keeps its earlier value (0 on first enable). Example: current
            // 1920x1080 at 60 Hz found at index 5 starts the slider at 5.
            for (int i = 0; i < m_AvailableResolutions.Count; i++)
            {
                if (m_AvailableResolutions[i].width == Screen.currentResolution.width)
                {
                    if (m_AvailableResolutions[i].height == Screen.currentResolution.height && m_AvailableResolutions[i].refreshRate == Screen.currentResolution.refreshRate)
                    {
                        m_SettingSelectedResolutionIndex = i;
                    }
                }
            }
    
            // Init UI
            sliderResolution.maxValue = m_AvailableResolutions.Count - 1;
            // maxValue is set first because Slider clamps value to its range. With a single
            // resolution, maxValue is 0 and the slider can only sit at 0.
            sliderResolution.value = m_SettingSelectedResolutionIndex;
            // The label starts with the live screen resolution rather than the list entry, so it
            // stays correct even when no entry matched.
            textResolution.text = Screen.currentResolution.ToString();
        
            sliderResolution.wholeNumbers = true;
            sliderResolution.onValueChanged.RemoveAllListeners();
            sliderResolution.onValueChanged.AddListener((float newValue) =>
            {
                // wholeNumbers makes the float an exact integer, so the cast gives a valid list
                // index.
                m_SettingSelectedResolutionIndex = (int)newValue;
                textResolution.text = m_AvailableResolutions[m_SettingSelectedResolutionIndex].ToString();
                Debug.Log("Setting resolution: " + m_SettingSelectedResolutionIndex + " to: " + m_AvailableResolutions[m_SettingSelectedResolutionIndex].ToString());
            });
        }
        private void InitFullscreen()
        {
            // Gather settings
            m_SettingIsFullscreen = Screen.fullScreen;
        
            // Init UI
            textFullscreen.text = m_SettingIsFullscreen ? "YES" : "NO";
            sliderFullscreen.maxValue = 1f;
            // maxValue 1 gives the slider two stops: 0 means windowed and 1 means fullscreen.
            sliderFullscreen.value = m_SettingIsFullscreen ? 1 : 0;
        
            sliderFullscreen.wholeNumbers = true;
            sliderFullscreen.onValueChanged.RemoveAllListeners();
            sliderFullscreen.onValueChanged.AddListener((float newValue) =>
                {
                    // Only an exact 1 counts as fullscreen, which the whole-number slider
                    // guarantees.
                    m_SettingIsFullscreen = newValue == 1f ? true : false;
                    textFullscreen.text = m_SettingIsFullscreen ? "YES" : "NO";

                });
        }
        private void InitQuality()
        {
            // Gather settings
            m_SettingQualityLevel = QualitySettings.GetQualityLevel();

            // Init UI
            sliderQuality.maxValue = QualitySettings.names.Length - 1;
            // The range comes from the project's quality level names; for example, six names give
            // levels 0 to 5, and the label shows the name at that index.
            sliderQuality.value = m_SettingQualityLevel;
            textQuality.text = QualitySettings.names[m_SettingQualityLevel];
            
            sliderQuality.wholeNumbers = true;
            sliderQuality.onValueChanged.RemoveAllListeners();
            sliderQuality.onValueChanged.AddListener((float newValue) =>
            {
                m_SettingQualityLevel = (int)newValue;
                textQuality.text = QualitySettings.names[m_SettingQualityLevel];
            });
        }
        private void InitAntialiasing()
        {
            // Gather settings
            m_SettingAntialiasingQualityPreset = PlayerPrefs.GetInt("QualitySettingAntiAliasing", 2);

            // Init UI
            textAntialiasing.text = ((Smaa.QualityPreset)m_SettingAntialiasingQualityPreset).ToString();
            // Four preset positions, 0 to 3. The stored int is cast to Smaa.QualityPreset for the
            // label, and 2 is used when nothing has been saved yet.
            sliderAntialiasing.maxValue = 3;
            sliderAntialiasing.value = m_SettingAntialiasingQualityPreset;
            sliderAntialiasing.wholeNumbers = true;
            sliderAntialiasing.onValueChanged.RemoveAllListeners();
            sliderAntialiasing.onValueChanged.AddListener((float newValue) =>
            {
                m_SettingAntialiasingQualityPreset = (int)newValue;
                textAntialiasing.text = ((Smaa.QualityPreset)m_SettingAntialiasingQualityPreset).ToString();
            });
        }
        private void InitScreenshake()
        {
            // Gather settings
            m_SettingScreenshake = PlayerPrefs.GetInt("QualitySettingScreenshake", 1) == 1 ? true : false;

            // Init UI
            textScreenShake.text = m_SettingScreenshake ? "ON" : "OFF";
            // Stored in PlayerPrefs as 1 or 0, and a missing key counts as on.
            sliderScreenshake.maxValue = 1;
            sliderScreenshake.value = m_SettingScreenshake ? 1 : 0;
            sliderScreenshake.wholeNumbers = true;
            sliderScreenshake.onValueChanged.RemoveAllListeners();
            sliderScreenshake.onValueChanged.AddListener((float newValue) =>
            {
                m_SettingScreenshake = newValue == 1 ? true : false;
                textScreenShake.text = m_SettingScreenshake ? "ON" : "OFF";
            });
        }

        private void InitVolume()
        {
            // Gather settings
            m_SettingSFXVolume = PlayerPrefs.GetFloat("QualitySettingSFXVolume", 100);
            // Both volumes default to 100, the top of the slider range, when no value has been
            // saved.
            m_SettingMusicVolume = PlayerPrefs.GetFloat("QualitySettingMusicVolume", 100);
            

            Debug.Log("retrieved music volume: " + m_SettingMusicVolume);
            // Init UI
            textGameAudioVolume.text = ((int)m_SettingSFXVolume).ToString();
            // maxValue 100 is set before value so that a stored 100 is not clamped to a smaller
            // earlier maximum. wholeNumbers rounds any fractional stored value.
            sliderGameAudioVolume.wholeNumbers = true;
            sliderGameAudioVolume.maxValue = 100;
            sliderGameAudioVolume.value = m_SettingSFXVolume;
            sliderGameAudioVolume.onValueChanged.RemoveAllListeners();
            sliderGameAudioVolume.onValueChanged.AddListener((float newValue) =>
            {
                m_SettingSFXVolume = newValue;
                textGameAudioVolume.text = ((int)newValue).ToString();
                // The mixer changes immediately, without Apply. It receives the decibel form,
                // while PlayerPrefs keeps the 0 to 100 value.
                masterMixer.SetFloat("GameVolume", m_SettingSFXVolume.ConvertToDecibel());
                PlayerPrefs.SetFloat("QualitySettingSFXVolume", m_SettingSFXVolume);
            });

            // Init UI
            textGameMusicVolume.text = ((int)m_SettingMusicVolume).ToString();
            sliderGameMusicVolume.wholeNumbers = true;
            sliderGameMusicVolume.maxValue = 100;
            sliderGameMusicVolume.value = m_SettingMusicVolume;
            sliderGameMusicVolume.onValueChanged.RemoveAllListeners();
            sliderGameMusicVolume.onValueChanged.AddListener((float newValue) =>
            {
                m_SettingMusicVolume = newValue;
                textGameMusicVolume.text = ((int)newValue).ToString();
                // Same immediate-apply path as the SFX slider, but on the "MusicVolume" parameter.
                masterMixer.SetFloat("MusicVolume", m_SettingMusicVolume.ConvertToDecibel());
                Debug.Log("Setting music volume to: " + m_SettingMusicVolume);
                PlayerPrefs.SetFloat("QualitySettingMusicVolume", m_SettingMusicVolume);
            });


        }

        /// <summary>
        /// Apply reads the staged fields when clicked, not when the button is wired, so it always
        /// commits the latest slider positions.
        /// </summary>
        private void InitApply()
        {
            // Init Listener
            buttonApply.onClick.RemoveAllListeners();
            buttonApply.onClick.AddListener(() =>
            {
                // Set resolution/fullscreen
                Resolution selectedResolution = m_AvailableResolutions[m_SettingSelectedResolutionIndex];
                // SetResolution runs only if resolution, refresh rate or fullscreen mode differs
                // from the current state, which avoids a needless display mode switch.
                if (selectedResolution.width != Screen.currentResolution.width ||
                    selectedResolution.height != Screen.currentResolution.height ||
                    selectedResolution.refreshRate != Screen.currentResolution.refreshRate ||
                    m_SettingIsFullscreen != Screen.fullScreen)
                {
                    Screen.SetResolution(selectedResolution.width, selectedResolution.height, m_SettingIsFullscreen, selectedResolution.refreshRate);
                }

                // Set quality
                if (m_SettingQualityLevel != QualitySettings.GetQualityLevel())
                {
                    // Set only when it differs from the active level, so an unchanged slider does
                    // not reapply the level.
                    QualitySettings.SetQualityLevel(m_SettingQualityLevel);
                }

                // Set antialiasing
                if (PlayerPrefs.GetInt("QualitySettingAntiAliasing", 2) != m_SettingAntialiasingQualityPreset)
                {
                    // The comparison is against the saved preference, not the live renderer. For
                    // example, saved 2 and slider 3 stores 3 and raises the event with 3, while
                    // slider 2 does nothing.
                    PlayerPrefs.SetInt("QualitySettingAntiAliasing", m_SettingAntialiasingQualityPreset);
                    OnAntialiasingQualityChanged?.Invoke(m_SettingAntialiasingQualityPreset);
                }
                // Set screenshake
                if ((PlayerPrefs.GetInt("QualitySettingScreenshake", 1) == 1 ? true : false) != m_SettingScreenshake)
                {
                    Debug.Log("Changing screenshake");
                    // Saved as 1 or 0 to match the read in InitScreenshake.
                    PlayerPrefs.SetInt("QualitySettingScreenshake", m_SettingScreenshake ? 1 : 0);
                    OnSettingScreenshakeChanged?.Invoke(m_SettingScreenshake);
                }
            });
        }
    }
}
