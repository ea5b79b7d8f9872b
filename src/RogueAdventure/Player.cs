/*
 * Serializable plain data holder for a player's stats, filled by a constructor whose defaults give
 * 2 health, 3 power capacity, 0.5 recharge time, 0.25 attack speed, 6 move speed, 3 range and 5
 * damage. Health starts full, and after construction only current health can change, through Heal
 * and its clamping setter.
 */
using System;
using UnityEngine;

namespace RogueAdventure
{
    [Serializable]
    public class Player
    {
        [SerializeField]
        private float m_AttackSpeed;
        [SerializeField]
        private float m_MoveSpeed;
        [SerializeField]
        private float m_RechargeTime;
        [SerializeField]
        private int m_MaxHealth;
        [SerializeField]
        private int m_CurrentHealth;
        [SerializeField]
        private int m_PowerCapacity;
        [SerializeField]
        private int m_Range;
        [SerializeField]
        private int m_Damage;

        public Player(int maxHealth = 2, int powerCapacity = 3, float rechargeTime = 0.5f, float attackSpeed = 0.25f, float moveSpeed = 6, int range = 3, int damage = 5)
        {
            m_AttackSpeed = attackSpeed;
            m_MoveSpeed = moveSpeed;
            m_RechargeTime = rechargeTime;
            m_PowerCapacity = powerCapacity;
            m_MaxHealth = maxHealth;
            m_CurrentHealth = maxHealth;
            m_Range = range;
            m_Damage = damage;
        }

        public float AttackSpeed
        {
            get { return m_AttackSpeed; }
        }

        public float MoveSpeed
        {
            get { return m_MoveSpeed; }
        }

        public float RechargeTime
        {
            get { return m_RechargeTime; }
        }

        public int MaxHealth
        {
            get { return m_MaxHealth; }
        }

        public int CurrentHealth
        {
            get { return m_CurrentHealth; }
            // Keeps health within 0 to MaxHealth: with max 2 and current 1, adding 5 gives 2, and
            // a result of -3 gives 0.
            private set
            {
                m_CurrentHealth = value;

                if (m_CurrentHealth > MaxHealth)
                    m_CurrentHealth = MaxHealth;
                if (m_CurrentHealth < 0)
                    m_CurrentHealth = 0;
            }
        }

        public int PowerCapacity
        {
            get { return m_PowerCapacity; }
        }

        public int Range
        {
            get { return m_Range; }
        }

        public int Damage
        {
            get { return m_Damage; }
        }

        /// <summary>
        /// A negative amount lowers health; in both directions the setter's clamp applies, so
        /// healing cannot overfill.
        /// </summary>
        public void Heal(int amount)
        {
            CurrentHealth += amount;
        }
    }

}
