/*
 * A bomb that damages the current player when DealDamage is called within damageDistance. It then
 * frees and shows its effect object and destroys itself.
 */
using UnityEngine;
using NORTEZA;
using NORTEZA.Helpers;

namespace RogueAdventure
{
    public class PeanutBomb : MonoBehaviour
    {
        public float damageDistance;
        public int damage;

        public float effectDestroyTime;
        public Transform effectTransform;

        private Transform m_Player;
        private IDamageable m_PlayerHealth;

        void Awake()
        {
            // The player's transform and IDamageable are cached once, in Awake.
            m_Player = Singleton<GameMaster>.Instance.CurrentPlayer.transform;
            if (m_Player != null)
            {
                m_PlayerHealth = m_Player.GetComponent<IDamageable>();
            }
        }

        public void DealDamage()
        {
            // The range check is inclusive; a player exactly damageDistance away still takes
            // damage.
            if (Vector3.Distance(transform.position, m_Player.position) <= damageDistance)
            {
                m_PlayerHealth.TakeDamage(damage, DamageType.Projectile, false);
            }

            // Detached first so the effect outlives the bomb, then destroyed after
            // effectDestroyTime.
            effectTransform.SetParent(null);
            effectTransform.gameObject.SetActive(true);
            Destroy(effectTransform.gameObject,effectDestroyTime);
            Destroy(gameObject);
        }
    }
}
