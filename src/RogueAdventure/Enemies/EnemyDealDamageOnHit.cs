/*
 * Deals contact damage when the linked EnemyDamageTrigger reports the player entering it. It stops
 * the enemy's movement for 1.5 s, plays the attack animation and damages the player's IDamageable.
 * Subclasses can change what a hit does by overriding DoDealDamage.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemyDealDamageOnHit : MonoBehaviour
    {
        public int damage;
        public EnemyDamageTrigger damageTrigger;

        protected EnemyMovementBehaviour m_MovementBehaviour;
        protected Animator m_Anim;

        private void Awake()
        {
            m_MovementBehaviour = GetComponent<EnemyMovementBehaviour>();
            m_Anim = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            // Subscribed in OnEnable, so damageTrigger must be assigned in the inspector or this
            // throws.
            damageTrigger.TriggerEnter += DealDamage;
        }

        private void OnDisable()
        {
            damageTrigger.TriggerEnter -= DealDamage;
        }

        private void DealDamage(Collider col)
        {
            DoDealDamage(col);
        }

        protected virtual void DoDealDamage(Collider col)
        {
            if(col.tag == "Player")
            {
                // The enemy pauses for 1.5 s after each contact.
                m_MovementBehaviour.StopMovement(1.5f);
                m_Anim.SetTrigger("attack");

                // The lookup is on the collider's own GameObject. A Player-tagged collider without
                // an IDamageable still stops the enemy and plays the animation, but deals no
                // damage.
                IDamageable health = col.GetComponent(typeof(IDamageable)) as IDamageable;
                if (health != null)
                    health.TakeDamage(damage, DamageType.Collision, false);
            }
        }
    }
}
