/*
 * Turns the player to stone when hit: movement and shooting lock for paralysedTime, health goes
 * into rocksolid mode, the character is hidden, and an optional effect and sound play. The state
 * ends on the next movement or attack event, which restores health mode, shows the character and
 * destroys the effect. All three handlers share m_RocksolidActive, so a hit taken while already
 * stone is ignored.
 */
using NORTEZA;
using UnityEngine;
using DG.Tweening;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Rocksolid : PlayerCard
    {
        public GameObject rocksolidEffect;

        public AudioClip rocksolidAudio;

        /// <summary>
        /// Passed unchanged to both lock calls, so movement and shooting unlock together.
        /// </summary>
        public float paralysedTime = 1f;

        private bool m_RocksolidUsed;
        private bool m_RocksolidActive;

        private GameObject m_ActiveRockSolidEffect;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Rocksolid;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            GetComponent<PlayerHealth>().OnTakeDamage += HandleTakeDamage;
            GetComponent<PlayerMovement>().OnMove += HandleMovement;
            PlayerAttack.OnAttack += HandleAttack;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            
            GetComponent<PlayerHealth>().OnTakeDamage -= HandleTakeDamage;
            GetComponent<PlayerMovement>().OnMove -= HandleMovement;
            PlayerAttack.OnAttack -= HandleAttack;
        }

        private void HandleTakeDamage()
        {
            // Ignoring repeat hits keeps a second effect from spawning and replacing the reference
            // held in m_ActiveRockSolidEffect.
            if (m_RocksolidActive)
            {
                return;
            }

            m_RocksolidUsed = true;
            m_RocksolidActive = true;

            GetComponent<PlayerMovement>().LockMovement(paralysedTime);
            GetComponent<PlayerAttack>().LockShooting(paralysedTime);

            GetComponent<PlayerHealth>().SetRocksolid(true);

            if (rocksolidAudio != null)
            {
                GetComponent<AudioSource>().PlayOneShot(rocksolidAudio);
            }

            GetComponent<PlayerCharacter>().HideCharacter();

            if (rocksolidEffect != null)
            {
                // The instance is kept so RemoveRocksolid can destroy it later.
                m_ActiveRockSolidEffect = rocksolidEffect.InstantiateToParent(transform);
            }
        }

        private void HandleMovement()
        {
            if (m_RocksolidActive)
                RemoveRocksolid();
        }
        
        private void HandleAttack()
        {
            if (m_RocksolidActive)
                RemoveRocksolid();
        }

        /// <summary>
        /// The handlers call this only while the state is active; clearing the flag first lets the
        /// next hit trigger it again.
        /// </summary>
        private void RemoveRocksolid()
        {
            m_RocksolidActive = false;
            GetComponent<PlayerHealth>().SetRocksolid(false);
            GetComponent<PlayerCharacter>().ShowCharacter();
            
            // Stays null when no effect prefab was assigned, so the check is needed.
            if(m_ActiveRockSolidEffect != null)
                Destroy(m_ActiveRockSolidEffect);
        }
    }
}
