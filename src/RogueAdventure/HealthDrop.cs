/*
 * Adds one point of health to the current player as soon as it appears, then removes itself.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure
{
    public class HealthDrop : MonoBehaviour
    {
        void Start()
        {
            GameMaster.Instance.CurrentPlayer.GetComponent<PlayerHealth>().AddHealth(1);

            Destroy(gameObject);
        }
    }
}
