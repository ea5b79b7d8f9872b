/*
 * Sets the progress bar and label once in Awake from GameMaster. The pair's Key is the current
 * value and its Value the maximum, so 3 and 10 fill the bar to 3 of 10.
 */
using UnityEngine;
using UnityEngine.UI;
using NORTEZA;

namespace RogueAdventure
{
	public class ProgressSlider : MonoBehaviour
    {

        public Slider sliderProgress;
        public Text textProgress;

		void Awake()
        {
            var progressData = NORTEZA.Helpers.Singleton<GameMaster>.Instance.GetProgress();

            sliderProgress.maxValue = progressData.Value;
            sliderProgress.value = progressData.Key;
            textProgress.text = NORTEZA.Helpers.Singleton<GameMaster>.Instance.GetProgressPercentageString();
        }
	}
}
