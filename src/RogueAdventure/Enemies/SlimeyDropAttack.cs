/*
 * Repeats a drop attack at random intervals between randomDelayMin and randomDelayMax seconds,
 * first scheduled in Awake. Each run halts movement for 1.7 s and plays the attack at half speed.
 * The animation's completion callback restores the saved speed and schedules the next run.
 * AnimationEvent_SlimeyDrop spawns prefabToDrop at the slime's position and rotation.
 */
using UnityEngine;

using NORTEZA;

namespace RogueAdventure.Enemies
{
    public class SlimeyDropAttack : MonoBehaviour
    {
        public GameObject prefabToDrop;

        public float randomDelayMin = 3f;
        public float randomDelayMax = 10f;

        private Animator m_Anim;

        private EnemyMovementBehaviour m_Movement;

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
            m_Movement = GetComponent<EnemyMovementBehaviour>();

            Invoke("DropPacket", Random.Range(randomDelayMin, randomDelayMax));
        }

        private void DropPacket()
        {
            m_Movement.StopMovement(1.7f);

            // Saved before halving so that the callback restores whatever speed was set, not a
            // fixed 1.
            float startAnimationSpeed = m_Anim.speed;

            m_Anim.speed = 0.5f;

            m_Anim.SetTriggerCallback(this, "attack", () =>
            {
                m_Anim.speed = startAnimationSpeed;
                Invoke("DropPacket", Random.Range(randomDelayMin, randomDelayMax));
            });
        }

        private void AnimationEvent_SlimeyDrop()
        {
            if (prefabToDrop != null)
                Instantiate(prefabToDrop, transform.position, transform.rotation);
        }
    }
}
