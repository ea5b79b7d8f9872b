/*
 * Each frame, passes the Rigidbody's speed to the Animator's "velocity" parameter.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    [RequireComponent(typeof(Animator))]
    public class EnemyAnimations : MonoBehaviour
    {
        private Animator m_Anim;
        private Rigidbody m_Rigid;

        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
            m_Rigid = GetComponent<Rigidbody>();
        }

        private void Update()
        {
            // This is squared speed, so moving at 2 units per second sets 4, and animator
            // thresholds must use squared values. The Rigidbody is not required by an attribute,
            // so it must be added by hand.
            m_Anim.SetFloat("velocity", m_Rigid.velocity.sqrMagnitude);
        }
    }
}
