/*
 * On every player attack, adds two extra base projectiles at the first projectile spawn point,
 * turned by angleToShootProjectiles to either side about the world up axis. The prefab and spawn
 * point are cached on activation; the static attack event is attached then and detached on
 * disable.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_ScatterShot : PlayerCard
    {
        /// <summary>
        /// Angle in degrees; with 45 the two extras fan out 45° to either side of the spawn point's
        /// heading.
        /// </summary>
        public float angleToShootProjectiles = 45f;

        private GameObject m_PlayerProjectile;
        private Transform m_ProjectileTransform;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.ScatterShot;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            m_PlayerProjectile = GetComponent<PlayerAttack>().baseProjectile;
            // Only the first entry of projectileTrans is used.
            m_ProjectileTransform = GetComponent<PlayerAttack>().projectileTrans[0];

            PlayerAttack.OnAttack += OnAttack;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            PlayerAttack.OnAttack -= OnAttack;
        }

        private void OnAttack()
        {
            // Putting AngleAxis on the left of the multiplication turns the spawn rotation about
            // world up; SetToOriginal is then called on each copy's PlayerProjectile.
            Instantiate(m_PlayerProjectile, m_ProjectileTransform.position, Quaternion.AngleAxis(-angleToShootProjectiles, Vector3.up) * m_ProjectileTransform.rotation).GetComponent<PlayerProjectile>().SetToOriginal();
            Instantiate(m_PlayerProjectile, m_ProjectileTransform.position, Quaternion.AngleAxis(angleToShootProjectiles, Vector3.up) * m_ProjectileTransform.rotation).GetComponent<PlayerProjectile>().SetToOriginal();
        }
    }
}
