/*
 * Holds the player's per-run attributes, seeded from PlayerBaseStats plus fixed starting values,
 * and reports changes through static events. Most setters clamp the new value and then raise
 * OnSessionAttributesChanged with the whole object; CurrentHealth also raises OnHealthChanged. The
 * vaccine balance changes only through AddVaccine and RemoveVaccine, which raise OnVaccineAdded or
 * OnVaccineReduced with the amount. DamageMultiplier, RespawnCost and
 * TakeDamageInvulnerabilityTime change without any event. The ad counters only go down, through
 * their Use methods. Because the events are static, a listener hears changes from every instance.
 */
using System;
using UnityEngine;

namespace RogueAdventure
{
    public class SessionAttributes
    {
        public static event Action<int> OnVaccineAdded;
        public static event Action<int> OnVaccineReduced;
        public static event Action<int> OnHealthChanged;
        public static event Action<SessionAttributes> OnSessionAttributesChanged;

        [SerializeField]
        private float m_MovementSpeed;
        [SerializeField]
        private float m_RechargeTime;
        [SerializeField]
        private float m_AttackSpeed;
        [SerializeField]
        private int m_CurrentHealth;
        [SerializeField]
        private int m_PowerCapacity;
        [SerializeField]
        private int m_ProjectileRange;
        [SerializeField]
        private int m_ProjectileDamageMin;
        [SerializeField]
        private int m_ProjectileDamageMax;
        [SerializeField]
        private float m_DamageMultiplier;
        [SerializeField]
        private double m_CritChance;
        [SerializeField]
        private double m_ChestSpawnChance;
        [SerializeField]
        private double m_VaccineMachineSpawnChance;
        [SerializeField]
        private float m_TakeDamageInvulnerabilityTime;
        [SerializeField]
        private int m_VaccineCollected;
        [SerializeField]
        private int m_RespawnCost;
        [SerializeField]
        private int m_StoreAdPurhcasesLeft;
        [SerializeField]
        private int m_ItemUnlockAdRollsLeft;

        /// <summary>
        /// Copies the base stats and sets chest and vaccine machine spawn chances to 0.05, the
        /// damage multiplier to 1, respawn cost to 100, 3 store ad purchases and 1 unlock roll. It
        /// writes the fields directly, so base values are not clamped and no event is raised.
        /// </summary>
        public SessionAttributes(PlayerBaseStats baseStats)
        {
            m_MovementSpeed = baseStats.MovementSpeed;
            m_RechargeTime = baseStats.RechargeTime;
            m_AttackSpeed = baseStats.AttackSpeed;
            m_CurrentHealth = baseStats.StartHealth;
            m_PowerCapacity = baseStats.PowerCapacity;
            m_TakeDamageInvulnerabilityTime = baseStats.TakeDamageInvulnerabilityTime;
            m_ProjectileRange = baseStats.ProjectileRange;
            m_ProjectileDamageMin = baseStats.ProjectileDamageMin;
            m_ProjectileDamageMax = baseStats.ProjectileDamageMax;
            m_CritChance = baseStats.CritChance;
            m_VaccineCollected = baseStats.StartVaccine;
            m_ChestSpawnChance = 0.05;
            m_VaccineMachineSpawnChance = 0.05;
            m_DamageMultiplier = 1;
            m_RespawnCost = 100;
            m_StoreAdPurhcasesLeft = 3;
            m_ItemUnlockAdRollsLeft = 1;
        }

        public float MovementSpeed
        {
            get { return m_MovementSpeed; }
            // Clamps to the range 4.5 to 9 before notifying: assigning 10 stores 9, and assigning
            // 3 stores 4.5.
            set
            {
                m_MovementSpeed = value;
                if (m_MovementSpeed < 4.5f)
                    m_MovementSpeed = 4.5f;

                if (m_MovementSpeed > 9)
                    m_MovementSpeed = 9;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public float RechargeTime
        {
            get { return m_RechargeTime; }
            set { m_RechargeTime = value;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public float AttackSpeed
        {
            get { return m_AttackSpeed; }
            set { m_AttackSpeed = value; 
                // Only a floor of 0.05 applies; there is no upper limit.
                if(m_AttackSpeed < 0.05)
                m_AttackSpeed = 0.05f;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public int CurrentHealth
        {
            get { return m_CurrentHealth; }
            // No clamp is applied, and both events fire on every assignment, even when the value
            // is unchanged.
            set { m_CurrentHealth = value;
                if (OnHealthChanged != null)
                    OnHealthChanged(m_CurrentHealth);
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public int PowerCapacity
        {
            get { return m_PowerCapacity; }
            set { m_PowerCapacity = value;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public int ProjectileRange
        {
            get { return m_ProjectileRange; }
            set { m_ProjectileRange = value;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public int ProjectileDamageMin
        {
            get { return m_ProjectileDamageMin; }
            // The min is capped at the current max first, then raised to at least 1: with max 5,
            // setting 8 stores 5 and setting -2 stores 1. When raising both bounds, set the max
            // first.
            set { Debug.Log("Changing projectile MIN damage from: " + m_ProjectileDamageMin + " to: " + value);
                m_ProjectileDamageMin = value;
                if (m_ProjectileDamageMin > m_ProjectileDamageMax)
                    m_ProjectileDamageMin = m_ProjectileDamageMax;
                if (m_ProjectileDamageMin <= 0)
                    m_ProjectileDamageMin = 1;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public int ProjectileDamageMax
        {
            get { return m_ProjectileDamageMax; }
            // The max is raised to at least the current min, then to at least 1: with min 3,
            // setting 2 stores 3. When lowering both bounds, set the min first.
            set { Debug.Log("Changing projectile MAX damage from: " + m_ProjectileDamageMax + " to: " + value);
                m_ProjectileDamageMax = value;
                if (m_ProjectileDamageMax < m_ProjectileDamageMin)
                    m_ProjectileDamageMax = m_ProjectileDamageMin;
                if (m_ProjectileDamageMax <= 0)
                    m_ProjectileDamageMax = 1;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }

        /// <summary>
        /// Integer Random.Range excludes its upper bound, hence the +1: min 2 and max 4 return 2, 3
        /// or 4.
        /// </summary>
        public int GetDamage()
        {
            return UnityEngine.Random.Range(ProjectileDamageMin, ProjectileDamageMax + 1);
        }

        public float DamageMultiplier
        {
            get { return m_DamageMultiplier; }
            // The floor of 1 keeps the multiplier from reducing damage; this setter raises no
            // change event.
            set { m_DamageMultiplier = value;
                if (m_DamageMultiplier < 1)
                    m_DamageMultiplier = 1;
            }
        }

        public double CritChance
        {
            get { return m_CritChance; }
            // Clamped to 0 to 1: 1.3 stores 1, and -0.2 stores 0.
            set { m_CritChance = value;
                if (m_CritChance < 0)
                    m_CritChance = 0;
                if (m_CritChance > 1)
                    m_CritChance = 1;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        /// <summary>
        /// Same 0 to 1 clamp as CritChance.
        /// </summary>
        public double ChestSpawnChance
        {
            get { return m_ChestSpawnChance; }
            set { m_ChestSpawnChance = value;
                if (m_ChestSpawnChance < 0)
                    m_ChestSpawnChance = 0;
                if (m_ChestSpawnChance > 1)
                    m_ChestSpawnChance = 1;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        public double VaccineMachineSpawnChance
        {
            get { return m_VaccineMachineSpawnChance; }
            set { m_VaccineMachineSpawnChance = value;
                if (m_VaccineMachineSpawnChance < 0)
                    m_VaccineMachineSpawnChance = 0;
                if (m_VaccineMachineSpawnChance > 1)
                    m_VaccineMachineSpawnChance = 1;
                if (OnSessionAttributesChanged != null)
                    OnSessionAttributesChanged(this);
            }
        }
        
        /// <summary>
        /// Has no setter; it changes through AddVaccine and RemoveVaccine so that their events
        /// fire.
        /// </summary>
        public int VaccineCollected
        {
            get { return m_VaccineCollected; }
        }
        public int RespawnCost
        {
            get { return m_RespawnCost; }
            set { m_RespawnCost = value; }
        }
        public int StoreAdPurchasesLeft
        {
            get { return m_StoreAdPurhcasesLeft; }
        }

        public int ItemUnlockAdRollsLeft
        {
            get { return m_ItemUnlockAdRollsLeft; }
        }

        public float TakeDamageInvulnerabilityTime
        {
            get { return m_TakeDamageInvulnerabilityTime; }
            set { m_TakeDamageInvulnerabilityTime = value; }
        }

        /// <summary>
        /// The step is a fraction of 4.5, not of the current speed: percentage 0.2 adds 0.9, so 5
        /// becomes 5.9, and the setter caps the result at 9.
        /// </summary>
        public void IncreaseMovementSpeed(float percentage)
        {
            float increase = 4.5f;
            increase *= percentage;
            MovementSpeed += increase;
        }

        /// <summary>
        /// Mirrors the increase: percentage 0.2 subtracts 0.9, and the setter keeps the result at
        /// 4.5 or above.
        /// </summary>
        public void DecreaseMovementSpeed(float percentage)
        {
            float decrease = 4.5f;
            decrease *= percentage;
            MovementSpeed -= decrease;
        }

        public void AddVaccine(int amount)
        {
            // The balance is updated before the event, so listeners reading VaccineCollected see
            // the new total.
            m_VaccineCollected += amount;
            if(OnVaccineAdded != null)
                OnVaccineAdded(amount);
        }

        public void RemoveVaccine(int amount)
        {
            // The balance stops at 0, but the event still reports the full amount: removing 30
            // from 20 leaves 0 and reports 30.
            m_VaccineCollected -= amount;
            if (m_VaccineCollected <= 0)
                m_VaccineCollected = 0;
            if (OnVaccineReduced != null)
                OnVaccineReduced(amount);
        }

        public void IncreaseRespawnCost()
        {
            // Each call adds 50, so the cost goes 100, 150, 200 and so on, with no change event.
            m_RespawnCost += 50;
        }

        /// <summary>
        /// Returns false without changes once none are left; otherwise uses one of the 3 purchases
        /// and returns true.
        /// </summary>
        public bool UseItemAdPurhcase()
        {
            if (m_StoreAdPurhcasesLeft <= 0)
                return false;
            m_StoreAdPurhcasesLeft--;
            return true;
        }

        /// <summary>
        /// Same pattern for the single unlock roll set in the constructor.
        /// </summary>
        public bool UseItemUnlockRoll()
        {
            if (m_ItemUnlockAdRollsLeft <= 0)
                return false;
            m_ItemUnlockAdRollsLeft--;
            return true;
        }
    }
}
