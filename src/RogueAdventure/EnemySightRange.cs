/*
 * Line-of-sight check from this object to the object tagged Player. One raycast half a unit up,
 * limited to sightRange and the collidesWith layers, counts as seeing the player only if the first
 * hit is tagged Player. The player transform is looked up in Awake, and PlayerTrans looks it up
 * again when the reference is null.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class EnemySightRange : MonoBehaviour
    {
        public LayerMask collidesWith;
        public float sightRange;

        Transform m_Player;

        public Transform PlayerTrans
        {
            get
            {
                if (m_Player == null)
                {
                    UpdatePlayer();
                }

                return m_Player;
            }
        }
        
        void Awake()
        {
            UpdatePlayer();
        }

        public void UpdatePlayer()
        {
            m_Player = GameObject.FindGameObjectWithTag("Player").transform;
        }
    
        public bool IsPlayerVisible()
        {
            Vector3 spherecastHeight = Vector3.up * 0.5f;
            // Reads m_Player directly, not PlayerTrans, so a lost reference is not looked up again
            // here. The same height offset on both ends keeps the ray level.
            var ray = new Ray(transform.position + spherecastHeight, ((m_Player.transform.position + spherecastHeight) - (transform.position + spherecastHeight)).normalized);
    
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, sightRange, collidesWith))
            {
                if (hit.collider.tag == "Player")
                {
                    return true;
                }
            }
    
            return false;
        }
    }
}
