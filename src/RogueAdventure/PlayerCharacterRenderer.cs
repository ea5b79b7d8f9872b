/*
 * Holds a character's renderers set in the inspector; it has no behavior of its own.
 */
using UnityEngine;

namespace RogueAdventure
{
	public class PlayerCharacterRenderer : MonoBehaviour
    {
        public Renderer[] myCharacterRenderers;
    }
}
