/*
 * Drives one Pollenator stalk. The alive state idles for 5 to 10 seconds, then performs a
 * telegraphed melee swing. StalkHitPlayer deals 1 damage at most once per swing, and only while
 * the swing flag is set. When the stalk dies, its death animation finishes before
 * damageToPollenatorOnDeath is dealt to the shared Pollenator health.
 */
using UnityEngine;
using System.Collections;
using RogueAdventure.Camera;

using NORTEZA;
using NORTEZA.Helpers;

namespace RogueAdventure.Enemies
{
    public class PollenatorStalkAI : EnemyAI
    {
        public PollenatorHealth pollenatorHealth;
        public int damageToPollenatorOnDeath;

        public AudioClip[] warmupAudio;
        public AudioClip[] swingAudio;

        private Animator m_AnimStalk;

        private CameraShake m_CameraShake;

        private bool m_IsAttacking;

        private bool m_PlayerHitOnAttack;

        protected override void Awake()
        {
            base.Awake();

            m_AnimStalk = GetComponent<Animator>();
            m_CameraShake = FindObjectOfType<CameraShake>();
        }

        protected override IEnumerator AliveState()
        {
            yield return StartCoroutine(Wrap(IdleState()));
            yield return StartCoroutine(Wrap(AttackStateMelee()));
        }

        protected override IEnumerator DeadState()
        {
            yield return null;

            m_AnimStalk.SetTriggerCallback(this, "death", () =>
            {
                pollenatorHealth.TakeDamage(damageToPollenatorOnDeath, DamageType.World, false);
            });
        }

        private IEnumerator IdleState()
        {
            // The idle length is drawn fresh each time IdleState runs, anywhere from 5 to 10
            // seconds.
            float timeToWait = Random.Range(5f, 10f);

            while (timeToWait > 0f)
            {
                timeToWait -= Time.deltaTime;
                yield return null;
            }
        }

        private IEnumerator AttackStateMelee()
        {
            // Reset first so that a hit landed during the previous swing does not block this one.
            m_PlayerHitOnAttack = false;

            m_IsAttacking = true;

            warmupAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);

            m_AnimStalk.speed = 0.5f;

            // Five retriggers 0.15 s apart at half animation speed make a 0.75 s wind-up before
            // the real swing.
            for (int i = 0; i < 5; i++)
            {
                m_AnimStalk.SetTrigger("attack");
                yield return new WaitForSeconds(0.15f);
            }

            m_AnimStalk.speed = 1f;

            swingAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);

            // m_IsAttacking stays true until this callback fires, so StalkHitPlayer can land its
            // hit during the whole swing animation, and the loop below waits for the same moment.
            m_AnimStalk.SetTriggerCallback(this, "attack", () =>
            {
                m_IsAttacking = false;
            });

            yield return new WaitForSeconds(0.15f);

            m_CameraShake.Shake(0.4f, 0.15f);

            while (m_IsAttacking)
                yield return null;
        }

        public void StalkHitPlayer(Collider col)
        {
            if (!m_IsAttacking)
                return;

            if (m_PlayerHitOnAttack)
                return;

            m_PlayerHitOnAttack = true;

            IDamageable obj = col.GetComponent(typeof(IDamageable)) as IDamageable;
            if (obj != null)
                obj.TakeDamage(1, DamageType.Collision, false);
        }
    }
}
