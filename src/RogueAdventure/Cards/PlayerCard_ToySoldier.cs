/*
 * Card that, once activated, makes every destroyed player projectile burst into four new copies of
 * the player's base projectile at the point where it was destroyed, facing right, left, forward
 * and back.
 */
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_ToySoldier : PlayerCard
    {
        private GameObject m_PlayerProjectile;

        protected override Card.CardType DoGetCardType()
        {
            return RogueAdventure.Cards.Card.CardType.ToySoldier;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            // The prefab is captured once at activation, so a later change to
            // PlayerAttack.baseProjectile is not picked up here.
            m_PlayerProjectile = GetComponent<PlayerAttack>().baseProjectile;

            PlayerProjectile.OnProjectileDestroyed += HandleProjectileDestroyed;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // OnProjectileDestroyed is static, so unsubscribing is what stops the bursts once this
            // component is disabled.
            PlayerProjectile.OnProjectileDestroyed -= HandleProjectileDestroyed;
        }

        private void HandleProjectileDestroyed(Vector3 pos)
        {
            Instantiate(m_PlayerProjectile, pos, Quaternion.LookRotation(Vector3.right, Vector3.up));
            Instantiate(m_PlayerProjectile, pos, Quaternion.LookRotation(Vector3.left, Vector3.up));
            Instantiate(m_PlayerProjectile, pos, Quaternion.LookRotation(Vector3.forward, Vector3.up));
            Instantiate(m_PlayerProjectile, pos, Quaternion.LookRotation(Vector3.back, Vector3.up));
        }
    }

}
