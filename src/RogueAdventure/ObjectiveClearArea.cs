/*
 * Opens the scene's Door once every Enemy-tagged object has died. Awake subscribes to each such
 * object's IDamageable OnDeath and counts them. Each death lowers the count, and reaching zero
 * opens the Door found by FindObjectOfType. The Door also opens at once when Awake finds no
 * enemies.
 */
using RogueAdventure.Objects;
using UnityEngine;

namespace RogueAdventure
{
    public class ObjectiveClearArea : MonoBehaviour
    {
        private int m_Objectives;

        private void Awake()
        {
            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < gos.Length; i++)
            {
                if (gos[i].tag != "Player")
                {
                    IDamageable dmg = gos[i].GetComponent(typeof (IDamageable)) as IDamageable;
                    dmg.OnDeath += OnObjectiveDied;
                    m_Objectives++;
                }
            }

            Debug.Log("Objectives found: " + m_Objectives); 

            if (m_Objectives <= 0)
            {
                Door door = FindObjectOfType(typeof (Door)) as Door;
                door.Open();
            }

        }

        private void OnObjectiveDied(IDamageable obj)
        {
            m_Objectives--; 
            if (m_Objectives <= 0)
            {
                Door door = FindObjectOfType(typeof(Door)) as Door;
                door.Open();
            }
        }
    }
}
