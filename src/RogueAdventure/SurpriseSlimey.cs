/*
 * A component whose Start method is empty, so attaching it has no effect at runtime.
 */
using UnityEngine;
using RogueAdventure.Managers;
using UnityEngine.UI;
using NORTEZA.Helpers;
using UnityEngine.AI;
using RogueAdventure.Cards;

namespace RogueAdventure
{
    public class SurpriseSlimey : MonoBehaviour
    {
        void Start()
        {

        }
    }
}
