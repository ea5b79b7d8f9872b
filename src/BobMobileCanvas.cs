/*
 * Shows or hides the touch-control canvas whenever a scene loads: the listed menu and cutscene
 * scenes hide it, and every other scene shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BobMobileCanvas : MonoBehaviour {
    public Canvas m_Canvas;

    void Awake()
    {
    }

    void OnLevelWasLoaded(int level)
    {
        // Matches on the active scene's name rather than on the build index passed in, so renaming
        // a scene changes which branch it takes.
        string l_CurrentScene = SceneManager.GetActiveScene().name;

        switch(l_CurrentScene)
        {
            case "store":
            case "init":
            case "deathscene":
            case "intro":
            case "intro_level":
            case "stats":
            case "outro":
            case "home_inside_outro":
                m_Canvas.enabled = false;
                break;

            default:
                m_Canvas.enabled = true;
                break;
        }

    }

}
