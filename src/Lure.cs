/*
 * Pulls every non-static enemy toward this object for two seconds, then puts each one back on the
 * movement type it had before. Only one lure is active at a time: a new lure first makes the
 * previous one release its enemies and destroy itself. Trigger stores each affected enemy together
 * with its original movement type in m_Data. Destruct reads that list to undo the change, so it
 * depends on Trigger having filled it first.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueAdventure.Enemies;
using DG.Tweening;

public class Lure : MonoBehaviour
{
    private List<EnemyData> m_Data;
    private struct EnemyData
    {
        public GameObject obj;
        public EnemyMovementBehaviour movement;
        public EnemyMovementBehaviour.MovementType movementType;
    }

    /// <summary>
    /// Tracks the active lure so that a new one can release the enemies of the old one.
    /// </summary>
    private static Lure m_LureInstance;

    void Awake()
    {
        if (m_LureInstance != null)
        {
            m_LureInstance.Destruct();
        }

        m_LureInstance = this;

        Trigger();
        // Called by name, two seconds after the lure appears. Calling Destruct ends the lure and
        // removes its object.
        Invoke("Destruct", 2);
    }

    public void Trigger()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        m_Data = new List<EnemyData>();

        for (int i = 0; i < enemies.Length; i++)
        {
            GameObject go = enemies[i];
            RogueAdventure.Enemies.EnemyMovementBehaviour move = go.GetComponent<RogueAdventure.Enemies.EnemyMovementBehaviour>();

            // Static enemies are left out, so they are never made to follow and never have a
            // movement type restored.
            if (move != null && move.Type != EnemyMovementBehaviour.MovementType.Static)
            {
                m_Data.Add(new EnemyData()
                {
                    obj = go,
                    movement = go.GetComponent<RogueAdventure.Enemies.EnemyMovementBehaviour>(),
                    movementType = go.GetComponent<RogueAdventure.Enemies.EnemyMovementBehaviour>().Type
                });
            }
        }

        for (int i = 0; i < m_Data.Count; i++)
        {
            m_Data[i].movement.SetMovement(EnemyMovementBehaviour.MovementType.FreeMovementFollow);
            // SetTarget is called on CurrentMovement cast to FreeMovementFollow, so it relies on
            // the switch above having made that the current movement.
            m_Data[i].movement.Move();
            (m_Data[i].movement.CurrentMovement as FreeMovementFollow).SetTarget(transform);
        }
    }

    public void Destruct()
    {
        for (int i = 0; i < m_Data.Count; i++)
        {
            EnemyData data = m_Data[i];
            // Unity reports destroyed objects as null, so enemies killed while the lure was active
            // are skipped.
            if (data.obj != null)
            {
                (data.movement.CurrentMovement as FreeMovementFollow).SetTarget(null);
                data.movement.SetMovement(data.movementType);
                data.movement.Move();
            }
        }

        Destroy(gameObject);
    }
}
