/*
 * On every attack, spawns two extra base projectiles at the first projectile spawn point, turned
 * by plus and minus angleToShootProjectiles about world up from that point's rotation. With the
 * default 90, the extras fly out at right angles to each side. The prefab and spawn point are
 * cached on activation, and the static attack event is attached then and detached on disable.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_SideEffect : PlayerCard
    {
        /// <summary>
        /// Angle in degrees, applied to each side.
        /// </summary>
        public float angleToShootProjectiles = 90f;

        private GameObject m_PlayerProjectile;
        private Transform m_ProjectileTransform;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.SideEffect;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            m_PlayerProjectile = GetComponent<PlayerAttack>().baseProjectile;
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
            // Unlike the scatter-shot card, the spawned copies get no SetToOriginal call.
            Instantiate(m_PlayerProjectile, m_ProjectileTransform.position, Quaternion.AngleAxis(-angleToShootProjectiles, Vector3.up) * m_ProjectileTransform.rotation);
            Instantiate(m_PlayerProjectile, m_ProjectileTransform.position, Quaternion.AngleAxis(angleToShootProjectiles, Vector3.up) * m_ProjectileTransform.rotation);
        }
    }
}
