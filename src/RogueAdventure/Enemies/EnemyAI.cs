/*
 * A coroutine-based AI base class. MainAI keeps re-running AliveState until the IDamageable
 * reports death or the component is disabled, then runs DeadState once. Wrap advances AliveState
 * by hand so that these exit conditions are checked at every yield. Subclasses override AliveState
 * and DeadState.
 */
using UnityEngine;
using System.Collections;

namespace RogueAdventure.Enemies
{
    [RequireComponent(typeof(IDamageable))]
    public class EnemyAI : MonoBehaviour
    {
        public bool automaticStart;
        protected IDamageable m_MyHealth;

        protected virtual void Awake()
        {
            m_MyHealth = GetComponent(typeof(IDamageable)) as IDamageable;
        }

        protected virtual void Start()
        {
            // When automaticStart is off, another script has to call Begin before the AI runs.
            if (automaticStart) Begin();
        }

        public void Begin()
        {
            // Each call starts a separate loop, so calling it twice runs two AI loops side by
            // side.
            StartCoroutine(MainAI());
        }

        IEnumerator MainAI()
        {
            // Exit AI when dead or gameobject disabled
            while (!m_MyHealth.IsDead() && this.enabled)
            {
                // 'AliveState' is wrapped around a separate coroutine, where we check for deaths, so the 'alive state' itself doesn't have to care
                yield return StartCoroutine(Wrap(AliveState()));
            }

            // Dead state, not wrapped
            yield return DeadState();
        }

        // Wrap given coroutine in a coroutine which will break whenever the unit dies or behaviour is disabled
        protected IEnumerator Wrap(IEnumerator coroutine)
        {
            // The checks run before every step, so AliveState is dropped at its next yield once
            // the unit dies or is disabled. A nested IEnumerator it yields is passed to Unity
            // as-is and runs without these checks.
            while (!m_MyHealth.IsDead() && this.enabled)
            {
                if (!coroutine.MoveNext())
                    yield break;

                // Forwarding Current lets waits such as WaitForSeconds inside AliveState behave as
                // usual.
                yield return coroutine.Current;
            }
        }

        protected virtual IEnumerator AliveState()
        {
            // The default waits one frame, so MainAI loops every frame until death.
            yield return null;
        }

        protected virtual IEnumerator DeadState()
        {
            yield return null;
            Debug.Log("DEAD");
        }

    }
}
