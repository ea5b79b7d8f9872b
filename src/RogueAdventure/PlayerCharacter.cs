/*
 * Owns the visible character model: it instantiates the game master's active character under
 * CharacterHolder, caches that model's Animator and renderer component for other player scripts,
 * and switches the weapon, the model and the movement and attack components on or off. Weapon
 * visibility is kept in step between the model's weapon holder and PlayerAttack, which does not
 * shoot while it is hidden.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure
{
    public class PlayerCharacter : PlayerComponent
    {
        /// <summary>
        /// GameObject, PlayerBaseStats
        /// </summary>
        public static event System.Action<GameObject, PlayerBaseStats> OnCharacterSet;

        public Transform CharacterHolder;

        private Animator m_Anim;

        private GameObject m_CurrentCharacter;
        private PlayerCharacterRenderer m_CharacterRenderer;

        public Animator Anim { get { return m_Anim; } }
        public PlayerCharacterRenderer characterRenderer { get { return m_CharacterRenderer; } }

        protected override void Awake()
        {
            base.Awake();

            // The model must exist before weapon visibility is set, since that reads a component
            // from it; the weapon shows only once the inhaler is obtained.
            SetCharacter(NORTEZA.Helpers.Singleton<GameMaster>.Instance.ActiveCharacter);

            if (NORTEZA.Helpers.Singleton<GameMaster>.Instance.Player.inhalerObtained)
                SetPlayerWeaponVisibility(true);
            else
                SetPlayerWeaponVisibility(false);
        }

        /// <summary>
        /// Replaces any previous model and resets its local rotation; Anim and characterRenderer
        /// then refer to the new model.
        /// </summary>
        public void SetCharacter(GameObject character)
        {
            if (m_CurrentCharacter != null)
                Destroy(m_CurrentCharacter);

            m_CurrentCharacter = character.InstantiateToParent(CharacterHolder);
            m_CurrentCharacter.transform.localRotation = Quaternion.Euler(Vector3.zero);

            m_CharacterRenderer = m_CurrentCharacter.GetComponent<PlayerCharacterRenderer>();
            m_Anim = m_CurrentCharacter.GetComponent<Animator>();
        }

        public void SetOutlineColor(Color color)
        {
            for (int i = 0; i < m_CharacterRenderer.myCharacterRenderers.Length; i++)
            {
                // Renderer.material gives each renderer its own material instance, so the color
                // change does not reach other objects sharing the material.
                m_CharacterRenderer.myCharacterRenderers[i].material.SetColor("_OutlineColor", color);
            }
        }

        public void SetPlayerWeaponVisibility(bool isVisible)
        {
            PlayerCharacterWeapon characterWeaponComp = m_CurrentCharacter.GetComponent<PlayerCharacterWeapon>();

            // A model without PlayerCharacterWeapon logs an error and leaves PlayerAttack's
            // visibility flag as it was.
            if (characterWeaponComp == null)
            {
                Debug.LogError("Character is missing " + typeof(PlayerCharacterWeapon));
                return;
            }

            characterWeaponComp.weaponHolder.gameObject.SetActive(isVisible);

            GetComponent<PlayerAttack>().SetWeaponVisibility(isVisible);
        }

        /// <summary>
        /// Hides only the model; the player's components keep running.
        /// </summary>
        public void HideCharacter()
        {
            m_CurrentCharacter.gameObject.SetActive(false);
        }

        public void ShowCharacter()
        {
            m_CurrentCharacter.gameObject.SetActive(true);
        }

        public void DisableInput()
        {
            PlayerMovement movement = GetComponent<PlayerMovement>();

            // Velocity is zeroed before PlayerMovement is disabled; EnableInput does not restore
            // it.
            movement.SetVelocityToZero();

            movement.enabled = false;
            GetComponent<PlayerAttack>().enabled = false;
        }

        public void EnableInput()
        {
            GetComponent<PlayerMovement>().enabled = true;
            GetComponent<PlayerAttack>().enabled = true;
        }
    }

}
