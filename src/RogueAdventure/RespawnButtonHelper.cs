/*
 * Restarts the level from the respawn window. Both of the window's buttons are disabled first so
 * repeat clicks do nothing; then the window hides, health resets and the level restarts.
 */
using UnityEngine;
using NORTEZA.Helpers;
using RogueAdventure.UI;

namespace RogueAdventure
{
	public class RespawnButtonHelper : MonoBehaviour
    {
		public void Restart()
        {
            Singleton<UIHUDCanvas>.Instance.respawnWindowButtonReturnHome.interactable = false;
            Singleton<UIHUDCanvas>.Instance.respawnWindowButtonRespawn.interactable = false;
            Singleton<UIHUDCanvas>.Instance.HideRespawnWindow();
            Singleton<GameMaster>.Instance.ResetHealth();
            Singleton<GameMaster>.Instance.RestartLevel();
		}
	}
}
