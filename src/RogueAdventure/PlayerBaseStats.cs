/*
 * Component holding a character's starting stats as private fields serialized for the inspector,
 * each exposed through a property. All but StartVaccine can be overwritten at runtime, and no
 * setter validates or clamps its value.
 */
using UnityEngine;

namespace RogueAdventure
{
    public class PlayerBaseStats : MonoBehaviour
    {
        [Header("Movement&Attacking")]
        [SerializeField]
        private float m_MovementSpeed;
        [SerializeField]
        private float m_RechargeTime;
        [SerializeField]
        private float m_AttackSpeed;

        [Header("Health&Power")]
        [SerializeField]
        private int m_StartHealth;
        [SerializeField]
        private int m_PowerCapacity;
        [SerializeField]
        private float m_TakeDamageInvulnerabilityTime;

        [Header("Projectiles")]
        [SerializeField]
        private int m_ProjectileRange;
        [SerializeField]
        private int m_ProjectileDamageMax;
        [SerializeField]
        private int m_ProjectileDamageMin;
        /// <summary>
        /// The Range attribute only describes the intended 0 to 1 span; the CritChance setter
        /// accepts any value.
        /// </summary>
        [SerializeField, Range(0f, 1f)]
        private double m_CritChance;

        /// <summary>
        /// Exposed read-only, so at runtime it keeps the serialized value as far as this type
        /// allows.
        /// </summary>
        [SerializeField]
        private int m_StartVaccine;


        public float MovementSpeed
        {
            get { return m_MovementSpeed; }
            set { m_MovementSpeed = value; }
        }

        public float RechargeTime
        {
            get { return m_RechargeTime; }
            set { m_RechargeTime = value; }
        }

        public float AttackSpeed
        {
            get { return m_AttackSpeed; }
            set { m_AttackSpeed = value; }
        }

        public int StartHealth
        {
            get { return m_StartHealth; }
            set { m_StartHealth = value; }
        }

        public int PowerCapacity
        {
            get { return m_PowerCapacity; }
            set { m_PowerCapacity = value; }
        }

        public float TakeDamageInvulnerabilityTime
        {
            get { return m_TakeDamageInvulnerabilityTime; }
            set { m_TakeDamageInvulnerabilityTime = value; }
        }

        public int ProjectileRange
        {
            get { return m_ProjectileRange; }
            set { m_ProjectileRange = value; }
        }

        public int ProjectileDamageMin
        {
            get { return m_ProjectileDamageMin; }
            set { m_ProjectileDamageMin = value; }
        }

        public int ProjectileDamageMax
        {
            get { return m_ProjectileDamageMax; }
            set { m_ProjectileDamageMax = value; }
        }

        public double CritChance
        {
            get { return m_CritChance; }
            set { m_CritChance = value; }
        }

        public int StartVaccine
        {
            get { return m_StartVaccine; }
        }
    }
}
