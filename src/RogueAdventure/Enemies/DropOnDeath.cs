/*
 * Spawns loot when the object's IDamageable reports death. The loot is either one fixed item or a
 * weighted random pick from a pool. An optional timer can instead kill the object after killTimer
 * seconds, and a death caused this way drops nothing. It hooks into OnDeath in Awake, so an
 * IDamageable must be on the same GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class DropOnDeath : MonoBehaviour
    {
        [Header("Item to drop, if not using pool")]
        public GameObject itemToDrop;
        public Transform dropPosition;

        [Header("ItemPool")]
        public bool useDropPool;
        [SerializeField]
        public List<WeightedSpawnData> dropPool;

        [SerializeField]
        [Header("Kills enemy after time, will not drop anything")]
        public bool useKillerTimer;
        [SerializeField]
        public float killTimer;

        private float m_CurrentKillTime;
        /// <summary>
        /// Set just before the self-kill, so HandleDeath can tell a timer death from a normal one.
        /// </summary>
        private bool m_KillTimerTriggered;
        private IDamageable m_MyHealth;

        private void Awake()
        {
            m_MyHealth = GetComponent(typeof(IDamageable)) as IDamageable;
            m_MyHealth.OnDeath += HandleDeath;

            // The countdown starts at killTimer from Awake, not from when the object is enabled.
            if (useKillerTimer) m_CurrentKillTime = killTimer;
        }

        private void Update()
        {
            if (!useKillerTimer) return;

            if (m_KillTimerTriggered) return;

            m_CurrentKillTime -= Time.deltaTime;
            if(m_CurrentKillTime <= 0)
            {
                m_KillTimerTriggered = true;
                // 99999 is used as lethal damage and sent as DamageType.World; HandleDeath then
                // skips the drop because the flag is already set.
                m_MyHealth.TakeDamage(99999, DamageType.World, false);
            }
        }

        private void OnDisable()
        {
            m_MyHealth.OnDeath -= HandleDeath;
        }

        private void HandleDeath(IDamageable obj)
        {
            // The flag is set before TakeDamage, so it is already true if OnDeath fires during
            // that call.
            if (useKillerTimer && m_KillTimerTriggered) return;

            if (useDropPool)
            {
                // Each entry is repeated weight times and then picked uniformly. Weights 3 and 1
                // give a list of four, so a 75% and 25% chance. The pool needs at least one
                // positive weight, because indexing an empty list throws.
                List<GameObject> dropList = new List<GameObject>();
                for (int i = 0; i < dropPool.Count; i++)
                {
                    for (int j = 0; j < dropPool[i].weight; j++)
                    {
                        dropList.Add(dropPool[i].objectToSpawn);
                    }
                }

                // Without a dropPosition, the item spawns at the enemy's own position.
                if (dropPosition == null)
                    Instantiate(dropList[Random.Range(0, dropList.Count)], transform.position, Quaternion.identity);
                else
                    Instantiate(dropList[Random.Range(0, dropList.Count)], dropPosition.position, Quaternion.identity);

            }
            else if (itemToDrop != null)
            {
                if (dropPosition == null)
                    Instantiate(itemToDrop, transform.position, Quaternion.identity);
                else
                    Instantiate(itemToDrop, dropPosition.position, Quaternion.identity);
            }
        }
    }
}
