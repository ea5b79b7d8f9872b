/*
 * Character-select area: on start it fills four info panels, marking Bill and Spoopy as selectable
 * or locked from the game master's unlock state. Each frame it switches the player character when
 * Rewired player 0 presses Interact. A switch happens only when outside code has allowed changes
 * through SetCanChangeCharacter and has picked a character other than EMPTY through
 * SetActiveCharacter, and that character is unlocked.
 */
using UnityEngine;
using RogueAdventure.UI;
using Rewired;

namespace RogueAdventure
{
	public class ChangeCharacterSystem : MonoBehaviour 
	{
		public UIInteractionPanel panelSpoopy;
		public UIInteractionPanel panelBill;
		public UIInteractionPanel panelCatly;
		public UIInteractionPanel panelBob;

		public Sprite iconSpoopy;
		public Sprite iconBill;
		public Sprite iconCatly;
		public Sprite iconBob;

		private GameMaster.PlayerCharacters m_ActiveCharacterToChange;
		private bool m_CanChangeCharacter;

		private Rewired.Player m_Player;

		void Awake()
		{
			m_Player = ReInput.players.GetPlayer (0);
		}
		
		void Start()
		{
			// The panels are filled once here, so unlocks gained later do not show until this
			// component starts again.
			UpdateCharacterPanels ();
		}
		
		void Update () 
		{
            if (m_Player.GetButtonDown("Interact"))
			{
				if (m_CanChangeCharacter && m_ActiveCharacterToChange != GameMaster.PlayerCharacters.EMPTY && GameMaster.Instance.IsCharacterUnlocked (m_ActiveCharacterToChange)) {
					GameMaster.Instance.ChangeCharacter(m_ActiveCharacterToChange);
				}
			}
		}

		void UpdateCharacterPanels()
		{
			bool l_HasBill = GameMaster.Instance.IsCharacterUnlocked (GameMaster.PlayerCharacters.Billy); 
			bool l_HasSpoopy = GameMaster.Instance.IsCharacterUnlocked (GameMaster.PlayerCharacters.Spoopy); 

			panelSpoopy.SetupPanel ("SPOOPY", l_HasSpoopy  ? "Press Use to select" : "COMPLETE GAME TWICE TO UNLOCK CHARACTER", iconSpoopy);
            panelBill.SetupPanel ("BILL", l_HasBill ? "Press Use to select" : "COMLETE GAME ONCE TO UNLOCK CHARACTER", iconBill);
            panelCatly.SetupPanel("EMPTY SEAT", string.Empty, iconCatly);
            panelBob.SetupPanel("BOB", "My favorite seat", iconBob);
		}

		/// <summary>
		/// Passing EMPTY clears the choice, so Interact does nothing.
		/// </summary>
		public void SetActiveCharacter(GameMaster.PlayerCharacters character)
		{
			m_ActiveCharacterToChange = character;
		}

		public void SetCanChangeCharacter(bool canChange)
		{
			m_CanChangeCharacter = canChange;
		}
	}
}
