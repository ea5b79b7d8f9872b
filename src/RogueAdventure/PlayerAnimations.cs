/*
 * Drives the current character's Animator: a velocity parameter each frame from the
 * CharacterController, and triggers on PlayerHealth's damage and death events, which are
 * subscribed only while this component is enabled.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class PlayerAnimations : MonoBehaviour
    {
        public PlayerCharacter character;

        private CharacterController m_CharacterController;

        private void OnEnable()
        {
            var health = GetComponent<PlayerHealth>();

            health.OnTakeDamage += HandleDamageTaking;
            health.OnDeath += HandleDeath;
        }

        private void OnDisable()
        {
            var health = GetComponent<PlayerHealth>();

            health.OnTakeDamage -= HandleDamageTaking;
            health.OnDeath -= HandleDeath;
        }

        private void Awake()
        {
            m_CharacterController = GetComponent<CharacterController>();
        }

        private void Update()
        {
            // Skips frames until the character's Animator is initialized.
            if (character.Anim.isInitialized)
            {
                // Passes the squared speed, so Animator thresholds on this parameter compare
                // against speed squared.
                character.Anim.SetFloat("velocity", m_CharacterController.velocity.sqrMagnitude);
            }
        }

        private void HandleDamageTaking()
        {
            // Range(1, 3) on integers yields 1 or 2, so the trigger is take_damage_01 or
            // take_damage_02 at random.
            character.Anim.SetTrigger("take_damage_0" + Random.Range(1, 3));
        }

        private void HandleDeath(IDamageable obj)
        {
            Debug.Log("Player has died");
            character.Anim.SetTrigger("dead");
        }
    }
}
