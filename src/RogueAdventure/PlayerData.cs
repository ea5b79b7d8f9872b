/*
 * Serializable save record for one player: unlocks, vaccine currency, the vaccine machine's
 * experience and level, reward timestamps, and a drop-screen chance. Timestamps are kept as
 * strings and parsed on read. The vaccine machine level comes from its experience by a square-root
 * curve, and adding experience raises a static level-up event. Fields marked OptionalField are
 * reset in the OnDeserializing hook, so saves that lack them load with empty lists and zeros.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace RogueAdventure
{
	[Serializable]
	public class PlayerData
	{
		/// <summary>
		/// Raised with the new level only when AddVaccineToMachine moves the level up. It is
		/// static, so every PlayerData shares it.
		/// </summary>
		public static event Action<int> OnVaccineMachineLevelUp;

		[SerializeField]
		public bool inhalerObtained;

		[OptionalField]
		[SerializeField]
		public List<int> unlockedCards;

		[OptionalField]
		[SerializeField]
		public List<int> unlockedCharacters;

		[OptionalField]
		[SerializeField]
		private int m_VaccineMachineExperience;

        public int ItemDropProgress
        {
            get { return m_ItemDropProgress; }
        }

        public int TotalProgress
        {
            get { return m_TotalProgress; }
        }

        [SerializeField]
		public string name = "Sensitive Bob";

		[OptionalField]
		[SerializeField]
		private int m_Experience;

        [SerializeField]
        private int m_ItemDropProgress;

        [SerializeField]
        private int m_TotalProgress;

        [SerializeField]
		private string m_LastDailyReward;

		[SerializeField]
		private string m_LastAdStoreRefresh;

		[SerializeField]
		private string m_LastAdRespawn;

		[SerializeField]
		private int m_TotalVaccineCollected;

		[SerializeField]
		private int m_TotalVaccineStored;

		[SerializeField]
		private int m_DropScreenChance;

		/// <summary>
		/// Upper bound for the drop-screen chance. DropChance also clamps the lower end to 1.
		/// </summary>
		private const int m_MAXDROPCHANCE = 100;

		[SerializeField]
		private bool m_HasFirstUnlock;

		[SerializeField]
		private int m_CompletedLevels;

		public DateTime LastDailyReward
		{
			get
			{
				// An empty timestamp is seeded to one day before now, so a fresh profile reads as
				// a day old. The same pattern is used for the two ad timestamps below.
				if (string.IsNullOrEmpty(m_LastDailyReward))
				{
					m_LastDailyReward = (DateTime.Now - new TimeSpan(1, 0, 0, 0)).ToString();
				}

				return DateTime.Parse(m_LastDailyReward);
			}
		}

		public DateTime LastAdStoreRefresh
		{
			get
			{
				if (string.IsNullOrEmpty(m_LastAdStoreRefresh))
				{
					m_LastAdStoreRefresh = (DateTime.Now - new TimeSpan(1, 0, 0, 0)).ToString();
				}

				return DateTime.Parse(m_LastAdStoreRefresh);
			}
		}

		public DateTime LastAdRespawn
		{
			get
			{
				if (string.IsNullOrEmpty(m_LastAdRespawn))
				{
					m_LastAdRespawn = (DateTime.Now - new TimeSpan(1, 0, 0, 0)).ToString();
				}

				return DateTime.Parse(m_LastAdRespawn);
			}
		}

		public int TotalVaccineCollected
		{
			get { return m_TotalVaccineCollected; }
		}

		public int TotalVaccineStored
		{
			get { return m_TotalVaccineStored; }
		}

		public int DropChance
		{
			get { return Mathf.Clamp(m_DropScreenChance, 1, m_MAXDROPCHANCE); }
		}

		public bool HasFirstUnlock
		{
			get { return m_HasFirstUnlock; }
		}

		public int CompletedLevels
		{
			get { return m_CompletedLevels; }
		}

		public PlayerData()
		{
			this.unlockedCards = new List<int>();
			this.unlockedCharacters = new List<int>();
		}

		/// <summary>
		/// Runs before field data is read, so members absent from an older save keep these defaults
		/// instead of the type's zero or null.
		/// </summary>
		[OnDeserializing]
		private void SetInitialValues(StreamingContext sc)
		{
			this.unlockedCards = new List<int>();
			this.unlockedCharacters = new List<int>();
			m_VaccineMachineExperience = 0;
			m_Experience = 0;
			m_ItemDropProgress = 0;
            m_TotalProgress = 0;
			m_HasFirstUnlock = false;
		}

		public void CollectDailyReward()
		{
			m_LastDailyReward = DateTime.Now.ToString();
		}

		public void CollectAdRefresh()
		{
			m_LastAdStoreRefresh = DateTime.Now.ToString();
		}

		public void CollectAdRespawn()
		{
			m_LastAdRespawn = DateTime.Now.ToString();
		}

		public void IncreaseDropScreenChance(int amount)
		{
			m_DropScreenChance += amount;
			// Only the upper bound is enforced on write. A negative amount can push the stored
			// value below 1, which DropChance still clamps to 1 on read.
			if (m_DropScreenChance >= m_MAXDROPCHANCE)
			{
				m_DropScreenChance = m_MAXDROPCHANCE;
			}

			Debug.Log("Drop screen chance increased: " + amount + " To total of: " + m_DropScreenChance);
		}

		public void CompleteLevel()
		{
			m_CompletedLevels++;
		}

		public void ResetDropChance()
		{
			m_DropScreenChance = 1;
			Debug.Log("Drop screen chance has been reset: " + m_DropScreenChance);
		}

		public bool ConsumeTotalVaccine(int amount)
		{
			// All or nothing: an amount larger than the balance removes nothing and returns false.
			if (amount > m_TotalVaccineCollected)
			{
				return false;
			}

			m_TotalVaccineCollected -= amount;

			return true;
		}

		/// <summary>
		/// Moves the whole stored pool into the collected balance and empties storage.
		/// </summary>
		public void CollectStoredVaccine()
		{
			m_TotalVaccineCollected += m_TotalVaccineStored;
			m_TotalVaccineStored = 0;
		}

		public void StoreVaccine(int amount)
		{
			m_TotalVaccineStored += amount;
		}

		public void ConsumeFirstUnlock()
		{
			m_HasFirstUnlock = true;
		}

		public void ConsumeItemDropProgress()
		{
			m_ItemDropProgress = 0;
		}

		public int VaccineMachineExperience
		{
			get { return m_VaccineMachineExperience; }
		}

		/// <summary>
		/// level = floor(0.2 * sqrt(xp)). For example, 100 xp gives sqrt 10, then 2, so level 2; 24
		/// xp gives 0.98, so level 0, and level 1 starts at 25.
		/// </summary>
		public int GetVaccineMachineLevel()
		{
			return (int)(0.2f * Mathf.Sqrt(m_VaccineMachineExperience));
		}

		public int GetVaccineNeededForNextLevel()
		{
			int level = GetVaccineMachineLevel();
			// Inverts the curve for level+1: at level 2 this gives (3 / 0.2)^2 = 225 total
			// experience.
			int experience = Mathf.RoundToInt(Mathf.Pow((level + 1) / 0.2f, 2));

			return experience;
		}

		public int GetVaccineNeededForPreviousLevel()
		{
			int level = GetVaccineMachineLevel();

			// Level 0 has no lower threshold, so 0 is returned. At level 2 this gives (2 / 0.2)^2
			// = 100.
			if (level > 0)
			{
				int experience = Mathf.RoundToInt(Mathf.Pow(level / 0.2f, 2));
				return experience;
			}
			
			return 0;
		}

		public void AddVaccineToMachine(int amount)
		{
			int level = GetVaccineMachineLevel();
			m_VaccineMachineExperience += amount;
			int newLevel = GetVaccineMachineLevel();

			// Compares the level before and after the add, so the event fires once with the final
			// level even if several levels were passed at once.
			if (newLevel > level)
			{
				if (OnVaccineMachineLevelUp != null)
				{
					OnVaccineMachineLevelUp.Invoke(newLevel);
				}
			}
		}
	}
}
