/*
 * Runs the end screen's two buttons. Awake clears each button's listeners before adding its own,
 * so handlers never stack. The first button opens an external web page, and the second starts a
 * new game through GameMaster. Start gives keyboard and gamepad focus to the continue button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using NORTEZA;
using NORTEZA.Helpers;

public class Outro : MonoBehaviour
{
    public Button buttonViewOnGreenlight;
    public Button buttonContinue;


    void Awake()
    {
        buttonViewOnGreenlight.onClick.RemoveAllListeners();
        buttonViewOnGreenlight.onClick.AddListener(delegate
        {
            Application.OpenURL("http://steamcommunity.com/sharedfiles/filedetails/?id=610873598");
        });

        buttonContinue.onClick.RemoveAllListeners();
        buttonContinue.onClick.AddListener(delegate
        {
            // Both buttons are disabled before StartNewGame, so a second click can't start another
            // game.
            buttonViewOnGreenlight.interactable = false;
            buttonContinue.interactable = false;

            Singleton<RogueAdventure.GameMaster>.Instance.StartNewGame();

        });
    }

    void Start()
    {
        if (EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(buttonContinue.gameObject);
        }
    }
}
