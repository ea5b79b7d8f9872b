/*
 * Drives a boss enemy that loops through idle, a bullet burst, idle and a root strike, and on
 * death kills both stalks and plays a flashing death sequence. Awake caches the animator, the
 * first camera shake found in the scene, and the spawn points under rootSpawnHolder, which the
 * root attack later reuses. Each attack plays its audio and fires an animator trigger whose
 * callback clears a local isAttacking flag. It then spawns its objects and waits on that flag, so
 * the next state starts only after the callback has run.
 */
using NORTEZA;
using NORTEZA.Helpers;
using Helpers = NORTEZA.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RogueAdventure.Enemies {
    public class PollenatorAI : EnemyAI {

        [Header("BulletHell")]
        public GameObject bulletHellBullet;
        public Transform bulletInstantiateTrans;
        public int bulletHellBulletCount;
        /// <summary>
        /// Seconds between bullets; for example, 20 bullets at 0.1 take about 2 seconds after the
        /// 1.5 second wind-up.
        /// </summary>
        public float bulletHellFirerate = 0.1f;
        public AudioClip[] bulletHeallAudio;

        [Header("RootAttack")]
        public GameObject rootObj;
        /// <summary>
        /// Must not exceed the number of children under rootSpawnHolder, since each root takes the
        /// next shuffled spawn point by index.
        /// </summary>
        public int rootsToSpawn;
        public Transform rootSpawnHolder;
        private List<Transform> m_RootSpawnPositions;
        public AudioClip[] rootAttackAudio;

        [Header("Stalks")]
        public PollenatorStalkHealth stalkLHealth;
        public PollenatorStalkHealth stalkRHealth;

        [Header("Death")]
        public AudioClip[] deathStartAudio;
        public AudioClip[] deathEndAudio;
        public GameObject deathStartEffect;
        public Transform deathStartEffectPosition;
        public GameObject deathEndEffect;
        public Transform deathEndEffectPosition;

        [Header("DeathFlash")]
        public Renderer rendererToFlashOnDeath;
        public Material materialToFlashOnDeath;
        public int timesToFlash;
        /// <summary>
        /// Starting half-period of the death flash; it shrinks by 0.03 per flash and never goes
        /// below 0.05.
        /// </summary>
        public float timeBetweenFlashes;

        private Animator m_Anim;
        private Camera.CameraShake m_CameraShake;

        protected override void Awake() {
            base.Awake();
            m_Anim = GetComponent<Animator>();
            m_CameraShake = FindObjectOfType<Camera.CameraShake>();
            m_RootSpawnPositions = new List<Transform>();

            // Child order is kept; this list is built once here and reordered by each root attack.
            for(int i = 0; i < rootSpawnHolder.childCount; i++) {
                m_RootSpawnPositions.Add(rootSpawnHolder.GetChild(i));
            }
        }

        /// <summary>
        /// Runs one full cycle; the four states run strictly one after another because each yield
        /// waits for the started coroutine to finish.
        /// </summary>
        protected override IEnumerator AliveState() {
            yield return StartCoroutine(Wrap(IdleState()));
            yield return StartCoroutine(Wrap(AttackStateBulletHell()));
            yield return StartCoroutine(Wrap(IdleState()));
            yield return StartCoroutine(Wrap(AttackStateRoot()));
        }

        protected override IEnumerator DeadState() {
            // Waits one frame before running the death steps.
            yield return null;
            Debug.Log("IM DEAD");

            // Remaining stalks are killed so none outlive the body; a stalk that is already dead
            // is left alone.
            if(!stalkLHealth.IsDead()) {
                stalkLHealth.TakeFullDamage();
            }

            if (!stalkRHealth.IsDead()) {
                stalkRHealth.TakeFullDamage();
            }

            deathStartAudio.PlayAudio(Helpers.Singleton<GameMaster>.Instance.audioSourcePrefab, transform);

            if (deathStartEffect != null) {
                if (deathStartEffectPosition != null) {
                    Instantiate(deathStartEffect, deathStartEffectPosition.position, deathStartEffectPosition.rotation);
                } else {
                    Instantiate(deathStartEffect, transform.position, Quaternion.identity);
                }
            }

            // The end-of-death audio and effect are passed as the death trigger's callback rather
            // than played here, while the flashing below starts at once.
            m_Anim.SetTriggerCallback(this, "death", () => {
                deathEndAudio.PlayAudio(Helpers.Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
                if (deathEndEffect != null) {
                    if (deathEndEffectPosition != null) {
                        Instantiate(deathEndEffect, deathEndEffectPosition.position, deathEndEffectPosition.rotation);
                    } else {
                        Instantiate(deathEndEffect, transform.position, Quaternion.identity);
                    }
                }
            });

            // The renderer's current material is kept so each flash and the final line can restore
            // it.
            var defaultMaterial = rendererToFlashOnDeath.sharedMaterial;

            float currentDelayBetweenFlashes = timeBetweenFlashes;
            for (int i = 0; i < timesToFlash; i++) {
                // Floors the half-period: with timeBetweenFlashes 0.2 the delays run 0.2, 0.17,
                // 0.14, 0.11, 0.08, then stay at 0.05 for every later flash.
                if(currentDelayBetweenFlashes < 0.05f) {
                    currentDelayBetweenFlashes = 0.05f;
                }

                rendererToFlashOnDeath.sharedMaterial = materialToFlashOnDeath;
                yield return new WaitForSeconds(currentDelayBetweenFlashes);
                rendererToFlashOnDeath.sharedMaterial = defaultMaterial;
                yield return new WaitForSeconds(currentDelayBetweenFlashes);

                currentDelayBetweenFlashes -= 0.03f;
            }

            // Restores the material even when timesToFlash is zero or negative and the loop never
            // ran.
            rendererToFlashOnDeath.sharedMaterial = defaultMaterial;
        }

        IEnumerator IdleState() {
            // Counts down by frame time instead of using WaitForSeconds; the wait is a random 5 to
            // 7 seconds.
            var timeToWait = UnityEngine.Random.Range(5f, 7f);
            while (timeToWait > 0) {
                timeToWait -= Time.deltaTime;
                yield return null;
            }
        }

        IEnumerator AttackStateBulletHell() {
            bool isAttacking = true;
            bulletHeallAudio.PlayAudio(Helpers.Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
            // The lambda captures this call's local isAttacking, so only this trigger's callback
            // can end this attack.
            m_Anim.SetTriggerCallback(this, "attack_bullethell", () => {
                isAttacking = false;
            });

            yield return new WaitForSeconds(1.5f);

            yield return StartCoroutine(Wrap(ShootRoutine(bulletHellBulletCount, bulletHellFirerate)));

            // Holds the state until the animation callback fires, even if the bullets have already
            // finished.
            while (isAttacking) {
                yield return null;
            }
        }

        IEnumerator ShootRoutine(int times, float firerate, Action callback = null) {
            for (int i = 0; i < times; i++) {
                // A missing prefab skips the spawn but still waits, so the burst keeps its length.
                if (bulletHellBullet != null) {
                    Instantiate(bulletHellBullet, bulletInstantiateTrans.position, bulletInstantiateTrans.rotation);
                }

                yield return new WaitForSeconds(firerate);
            }

            // The optional callback runs after the last wait and before the end-of-frame yield.
            if(callback != null) {
                callback.Invoke();
            }

            yield return new WaitForEndOfFrame();
        }

        IEnumerator AttackStateRoot() {
            bool isAttacking = true;
            rootAttackAudio.PlayAudio(Helpers.Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
            m_Anim.SetTriggerCallback(this, "attack_root", () => {
                isAttacking = false;
            });

            yield return new WaitForSeconds(0.5f);

            // This is the same list object as m_RootSpawnPositions, not a copy, so any reordering
            // by Shuffle also applies to the cached list used by later root attacks.
            List<Transform> shuffledSpawns = m_RootSpawnPositions;
            m_CameraShake.Shake(0.5f, 0.2f);

            shuffledSpawns.Shuffle();

            // Taking the first rootsToSpawn entries of the shuffled list puts each root on a
            // different spawn point.
            for (int i = 0; i < rootsToSpawn; i++) {
                if (rootObj != null) {
                    Instantiate(rootObj, shuffledSpawns[i].position, Quaternion.identity);
                }
            }

            while (isAttacking) {
                yield return null;
            }
        }
    }
}
