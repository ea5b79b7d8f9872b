/*
 * Draws a tapering aim line ahead of the player's character each frame, reaching 90% of the
 * session's projectile range and cut short at the first hit on lineMask. When that hit is an
 * Enemy-tagged collider with an IAimable component, the component is told it is being aimed at.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class PlayerAim : MonoBehaviour
    {
        public float thickness;
        public Material lineMaterial;

        public LayerMask lineMask;

        private LineRenderer m_AimLine;
        private PlayerCharacter m_Character;

        /// <summary>
        /// Adds a LineRenderer only when none is on the object, so one set up in the editor is
        /// kept.
        /// </summary>
        private void Awake()
        {
            m_AimLine = GetComponent<LineRenderer>();
            if (m_AimLine == null)
            {
                m_AimLine = gameObject.AddComponent<LineRenderer>();
            }

            m_Character = GetComponent<PlayerCharacter>();

            m_AimLine.sharedMaterial = lineMaterial;
        }

        private void Update()
        {
            // Width runs from 0 at the start point to thickness at the end.
            m_AimLine.SetWidth(0, thickness);

            // Starts 1 unit ahead of the holder and 0.2 up; e.g. with a projectile range of 10 the
            // line ends 9 units further on.
            Vector3 startPos = m_Character.CharacterHolder.position + Vector3.up * 0.2f + m_Character.CharacterHolder.forward * 1;
            Vector3 startEffPos = startPos;

            Vector3 endPos = startPos + m_Character.CharacterHolder.forward * (NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.ProjectileRange * .9f);

            RaycastHit hit;

            if (Physics.Linecast(startEffPos, endPos, out hit, lineMask))
            {
                m_AimLine.SetPositions(new Vector3[] { startEffPos, hit.point });

                if (hit.collider.tag == "Enemy")
                {
                    IAimable aimInterface = hit.collider.GetComponent<IAimable>();

                    if (aimInterface != null)
                    {
                        // Called again on every frame the line rests on the enemy.
                        aimInterface.Aim(true);
                    }
                }
            }
            else
            {
                m_AimLine.SetPositions(new Vector3[] { startEffPos, endPos });
            }
        }
    }
}
