/*
 * Drives a boss enemy as a chain of coroutines. AliveState picks one of two fixed attack sequences
 * at random, built from jump-out and jump-in moves between two bar positions, aimed or rotating
 * shot bursts, and a bomb drop that runs alongside. Shots, jumps and landings only set Animator
 * triggers; the bullets, effects, sounds and camera shakes come from the public AnimationEvent_
 * methods. Routines that must wait for an animation poll a flag set by a SetTriggerCallback
 * callback. DeadState flashes a material ever faster until the death callback fires, then unlocks
 * a character, reports the death and destroys the object.
 */
using UnityEngine;
using NORTEZA;
using System.Collections.Generic;
using RogueAdventure;
using RogueAdventure.Camera;
using NORTEZA.Helpers;

namespace RogueAdventure.Enemies
{
    public class NutBoss : EnemyAI
    {
        [Header("Effects"), Header("JumpIn"), Space(5)]
        public GameObject impactEffect;
        public AudioClip[] impactAudio;
        [Space(5), Header("JumpOut")]
        public GameObject liftEffect;
        public AudioClip[] liftAudio;

        [Header("Shooting"), Space(5), Tooltip("Particle effect on weapon barrel, will play played every time shoot animation is played")]
        public ParticleSystem[] shootParticles;
        public AudioClip[] shootAudio;
        [Tooltip("AudioSource on weapon")]
        public AudioSource shootAudioSource;
        /// <summary>
        /// Passed to PlayAudio for shot sounds, while shootAudioSource is only checked to see
        /// whether a sound is already playing.
        /// </summary>
        public GameObject tempAudioSource;

        [Header("Bullets"), Space(5)]
        [Header("Parameters")]
        public GameObject defaultBullet;
        /// <summary>
        /// Each bullet spawns at this transform's position and rotation.
        /// </summary>
        public Transform barrelEnd;

        [Space(5), Header("Direction attack parameters")]
        public int direactionAttackBulletsInBurst = 3;
        public float directionAttackFirerate = 0.2f;

        [Header("Swipe attack parameters"), Space(5)] 
        public float swipeAttackFirerate = 0.1f;
        /// <summary>
        /// The swipe snaps to this facing first and then turns toward swipeAttackEndDirection.
        /// </summary>
        public Vector3 swipeAttackStartDirection = new Vector3(1.0f, 0.0f, -0.1f);
        public Vector3 swipeAttackEndDirection = new Vector3(-1.0f, 0.0f, -0.1f);

        [Space(5), Header("BombDrop")] 
        public GameObject bombObject;
        /// <summary>
        /// DropBombs clamps this to bombPositions.Length.
        /// </summary>
        public int bombsToDrop;
        public Transform[] bombPositions;

        /// <summary>
        /// ShootBurstsInAllDirectionsRoutine visits these eight facings in list order.
        /// </summary>
        private List<Vector3> m_Directions;
        /// <summary>
        /// Used only for the branch choices in AliveState; DropBombs takes its timing from
        /// UnityEngine.Random instead.
        /// </summary>
        private System.Random m_Random;

        private Animator m_Anim;
        private CameraShake m_CameraShake;

        [Space(5), Header("Death effects")]
        public GameObject deathStartParticles;
        public Vector3 deathStartParticlesOffset;
        /// <summary>
        /// Seconds until the spawned start particles are destroyed; deathParticlesLifetime works
        /// the same way for the later particles.
        /// </summary>
        public float deathStartParticlesLifetime;
        public AudioClip[] deathStartAudio;

        public GameObject deathParticles;
        public float deathParticlesLifetime;
        /// <summary>
        /// On and off time of the first death flash; each full flash cycle shortens it by
        /// delayDecreasePerFlash, down to a floor of 0.05 s.
        /// </summary>
        public float startDelayBetweenFlashes;
        public float delayDecreasePerFlash;
        public Renderer rendererToFlashOnDeath;
        public Material materialToFlashOnDeath;
        public Vector3 deathEffectOffset;
        /// <summary>
        /// JumpInRoutine lands here for the behind-bar attacks; centerBarPos is used for the center
        /// attacks.
        /// </summary>
        public Vector3 behindBarPos;
        public Vector3 centerBarPos;

        public NutBoss()
        {
            // Four axis directions and then four diagonals, all on the horizontal plane; the
            // diagonals are left unnormalized, which LookRotation accepts.
            List<Vector3> directions = new List<Vector3>();
            directions.Add(new Vector3(0.0f, 0.0f, 1.0f));
            directions.Add(new Vector3(0.0f, 0.0f, -1.0f));
            directions.Add(new Vector3(1.0f, 0.0f, 0.0f));
            directions.Add(new Vector3(-1.0f, 0.0f, 0.0f));
            directions.Add(new Vector3(1.0f, 0.0f, 1.0f));
            directions.Add(new Vector3(1.0f, 0.0f, -1.0f));
            directions.Add(new Vector3(-1.0f, 0.0f, 1.0f));
            directions.Add(new Vector3(-1.0f, 0.0f, -1.0f));
            m_Directions = directions;
        }

        protected override void Awake()
        {
            base.Awake();

            m_Random = new System.Random(Time.time.GetHashCode());

            m_Anim = GetComponent<Animator>();
            // Found once in the scene; every camera shake in this class goes through it.
            m_CameraShake = GameObject.FindObjectOfType<CameraShake>();

        }

        protected override System.Collections.IEnumerator AliveState()
        {
            // An even split between two sequences that reuse the same attacks in a different
            // order; only the first also includes ShootTowardsPlayerAtCenter.
            if (m_Random.NextDouble() < 0.5)
            {
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                yield return StartCoroutine(Wrap(JumpInRoutine(centerBarPos)));
                yield return StartCoroutine(Wrap(ShootBurstsInAllDirectionsRoutine(direactionAttackBulletsInBurst, directionAttackFirerate)));
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                // Not awaited, so bombs fall while the behind-bar bursts run; that routine does
                // its own landing at behindBarPos, which is why a jump-out comes first.
                StartCoroutine(Wrap(DropBombs(bombsToDrop)));
                yield return StartCoroutine(Wrap(ShootBurstsBehindBarTowardsPlayer()));
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                yield return StartCoroutine(Wrap(ShootTowardsPlayerAtCenter()));
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                yield return StartCoroutine(Wrap(JumpInRoutine(behindBarPos)));
                yield return StartCoroutine(Wrap(ShootSwipeRoutine(swipeAttackStartDirection, swipeAttackEndDirection, swipeAttackFirerate)));

            }
            else
            {
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                StartCoroutine(Wrap(DropBombs(bombsToDrop)));
                yield return StartCoroutine(Wrap(ShootBurstsBehindBarTowardsPlayer()));
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                yield return StartCoroutine(Wrap(JumpInRoutine(centerBarPos)));
                yield return StartCoroutine(Wrap(ShootBurstsInAllDirectionsRoutine(direactionAttackBulletsInBurst, directionAttackFirerate)));
                yield return StartCoroutine(Wrap(JumpOutRoutine()));
                yield return StartCoroutine(Wrap(JumpInRoutine(behindBarPos)));
                yield return StartCoroutine(Wrap(ShootSwipeRoutine(swipeAttackStartDirection, swipeAttackEndDirection, swipeAttackFirerate)));

            }

            // About one pass in five adds one extra attack, split evenly between the two, so each
            // extra has roughly a 10% chance.
            if (m_Random.NextDouble() <= 0.2)
            {
                if (m_Random.NextDouble() <= 0.5)
                {
                    yield return StartCoroutine(Wrap(JumpOutRoutine()));
                    yield return StartCoroutine(Wrap(ShootTowardsPlayerAtCenter()));
                }
                else
                {
                    yield return StartCoroutine(Wrap(JumpOutRoutine()));
                    yield return StartCoroutine(Wrap(JumpInRoutine(centerBarPos)));
                    yield return StartCoroutine(Wrap(ShootBurstsInAllDirectionsRoutine(direactionAttackBulletsInBurst, directionAttackFirerate)));
                }
            }

        }

        protected override System.Collections.IEnumerator DeadState()
        {
            yield return null;
            Debug.Log("Dead");
            // The death trigger callback sets this flag, and the flash loop below runs until it
            // does.
            bool canBeDestroyed = false;
            m_CameraShake.Shake(0.5f, -0.1f);
            // The callback also spawns deathParticles at the offset position before it releases
            // the loop.
            m_Anim.SetTriggerCallback(this, "death", delegate
            {
                if (deathParticles != null)
                {
                    Destroy(Instantiate(deathParticles, transform.position + deathEffectOffset, Quaternion.identity), deathParticlesLifetime);
                }

                canBeDestroyed = true;
            });

            if (deathStartParticles != null)
            {
                Destroy(Instantiate(deathStartParticles, transform.position + this.deathStartParticlesOffset, Quaternion.identity), deathStartParticlesLifetime);
            }
            deathStartAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);

            // Kept so that each flash can swap back to the normal material.
            Material defaultMaterial = rendererToFlashOnDeath.sharedMaterial;
            float currentDelayBetweenFlashes = startDelayBetweenFlashes;

            // Example: a start of 0.3 with a decrease of 0.1 gives on and off times of 0.3, 0.2
            // and 0.1 s, then 0.05 s from there on; each cycle lasts twice the current delay.
            while (canBeDestroyed == false)
            {
                if (currentDelayBetweenFlashes < 0.05f)
                {
                    currentDelayBetweenFlashes = 0.05f;
                }
                rendererToFlashOnDeath.sharedMaterial = materialToFlashOnDeath;
                yield return new WaitForSeconds(currentDelayBetweenFlashes);
                rendererToFlashOnDeath.sharedMaterial = defaultMaterial;
                yield return new WaitForSeconds(currentDelayBetweenFlashes);
                currentDelayBetweenFlashes -= delayDecreasePerFlash;
            }

            // Unlocks Billy first, then Spoopy on a later kill once Billy is unlocked, and nothing
            // once both are unlocked.
            if (!Singleton<GameMaster>.Instance.IsCharacterUnlocked(GameMaster.PlayerCharacters.Billy))
            {
                Singleton<GameMaster>.Instance.UnlockCharacter(GameMaster.PlayerCharacters.Billy, false);
            }
            else if (!Singleton<GameMaster>.Instance.IsCharacterUnlocked(GameMaster.PlayerCharacters.Spoopy))
            {
                Singleton<GameMaster>.Instance.UnlockCharacter(GameMaster.PlayerCharacters.Spoopy, false);
            }

            // The flash material stays on for the final frame before the object is destroyed.
            rendererToFlashOnDeath.sharedMaterial = materialToFlashOnDeath;
            // The health component's death notice is sent only after the death animation callback
            // has fired.
            GetComponent<Enemies.EnemyBossHealth>().InvokeDeath();
            m_CameraShake.Shake(5.0f, 3.0f);
            Destroy(gameObject);
        }
        
        private System.Collections.IEnumerator JumpOutRoutine()
        {
            yield return new WaitForSeconds(0.1f);
            bool completed = false;
            // Stays off until JumpInRoutine's landing callback turns it back on, so the boss can't
            // be hit between a jump-out and the next landing.
            GetComponent<Collider>().enabled = false;
            yield return new WaitForEndOfFrame();
            m_Anim.SetTriggerCallback(this, "jump", delegate
            {
                completed = true;
            });
            // Polls each frame until the jump trigger's callback runs.
            while (completed == false)
            {
                yield return null;
            }
            // Keeps x and z and moves the boss to height 100; JumpInRoutine later overwrites the
            // whole position.
            transform.position = new Vector3(transform.position.x, 100.0f, transform.position.z);
            yield return new WaitForEndOfFrame();
        }

        private System.Collections.IEnumerator JumpInRoutine(Vector3 myPosition)
        {
            bool completed = false;
            // Moves straight to the landing spot; the land animation then plays there.
            transform.position = myPosition;
            yield return new WaitForEndOfFrame();
            m_Anim.SetTriggerCallback(this, "land", delegate
            {
                GetComponent<Collider>().enabled = true;
                completed = true;
            });
            while (completed == false)
            {
                yield return null;
            }
        }

        private System.Collections.IEnumerator ShootBurstsBehindBarTowardsPlayer(System.Action callback = null)
        {
            yield return StartCoroutine(Wrap(JumpInRoutine(behindBarPos)));
            // Turns toward the player during the bursts, and is stopped once they end.
            Coroutine runningRoutine = StartCoroutine(Wrap(AimTowardsPlayer(4.0f)));

            // Three bursts of four shots 0.25 s apart, each followed by 2 s of rest, for about 9 s
            // after landing.
            for (int i = 0; i < 3; i++)
            {
                yield return StartCoroutine(Wrap(ShootRoutine(4, 0.25f)));
                yield return new WaitForSeconds(2.0f);
            }

            StopCoroutine(runningRoutine);
        }

        private System.Collections.IEnumerator DropBombs(int bombCount)
        {
            // Bombs draw from this copy, so bombPositions keeps its own contents.
            List<Transform> positions = new List<Transform>();
            for (int a = 0; a < bombPositions.Length; a++)
            {
                positions.Add(bombPositions[a]);
            }

            // Keeps the number of draws no larger than the number of positions.
            if (bombCount > bombPositions.Length)
            {
                bombCount = bombPositions.Length;
            }
            int i = 0;
            while (i < bombCount)
            {
                Transform bombTarget = positions.PopRandom();

                Instantiate(bombObject, bombTarget.position, Quaternion.identity);

                yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 1.0f));
                i++;
            }
            
        }

        private System.Collections.IEnumerator ShootTowardsPlayerAtCenter(System.Action callback = null)
        {
            yield return StartCoroutine(Wrap(JumpInRoutine(centerBarPos)));
            Coroutine runningRoutine = StartCoroutine(Wrap(AimTowardsPlayer(2.5f)));
            // 20 shots 0.2 s apart give about 4 s of fire while the boss turns toward the player.
            yield return StartCoroutine(Wrap(ShootRoutine(20, 0.2f)));

            StopCoroutine(runningRoutine);

        }

        private System.Collections.IEnumerator AimTowardsPlayer(float speed)
        {
            while(true)
            {
                // Each frame covers deltaTime × speed of the remaining turn, so the turn eases in;
                // at 60 fps with speed 4 that is about 7% per frame. The loop never ends by
                // itself, only through StopCoroutine.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation((Singleton<GameMaster>.Instance.CurrentPlayer.transform.position - this.transform.position).normalized), Time.deltaTime * speed);
                yield return null;
            }
        }

        private System.Collections.IEnumerator ShootSwipeRoutine(Vector3 startDirection, Vector3 targetDirection, float firerate, System.Action callback = null)
        {
            bool isShooting = true;
            // Snaps to the start facing, then the 5 s turn toward targetDirection runs in
            // parallel.
            transform.rotation = Quaternion.LookRotation(startDirection, Vector3.up);

            StartCoroutine(Wrap(ChangeDirectionRoutine(targetDirection, 5.0f, delegate
           {
               isShooting = false;
           })));

            // Each pass starts a one-shot ShootRoutine without waiting for it, and the loop ends
            // when the turn's callback clears isShooting.
            while (isShooting)
            {
                StartCoroutine(Wrap(ShootRoutine(1, firerate)));
                yield return new WaitForSeconds(firerate);
            }
            
            if (callback != null)
            {
                callback();
            }

            yield return new WaitForEndOfFrame();
        }

        private System.Collections.IEnumerator ChangeDirectionRoutine(Vector3 targetDirection, float time, System.Action callback = null)
        {
            float currentTime = 0;
            // Interpolates from the rotation captured here, not from the current one, so the turn
            // is linear over time seconds; for example, with time 1, after 0.5 s the facing is
            // halfway to the target.
            Quaternion startRotation = transform.rotation;

            while (currentTime <= time)
            {
                transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(targetDirection, Vector3.up), currentTime / time);
                currentTime += Time.deltaTime;
                yield return null;
            }

            if (callback != null)
            {
                callback();
            }

            yield return new WaitForEndOfFrame();
        }

        private System.Collections.IEnumerator ShootBurstsInAllDirectionsRoutine(int bulletsInBurst, float firerate,  System.Action callback = null)
        {
            // For each of the eight directions in order, turns for 1 s and then fires a burst; the
            // defaults give about 1.6 s per direction, around 13 s in all.
            for (int i = 0; i < m_Directions.Count; i++)
            {
                yield return StartCoroutine(Wrap(ChangeDirectionRoutine(m_Directions[i], 1.0f)));
                yield return StartCoroutine(Wrap(ShootRoutine(bulletsInBurst, firerate)));
            }

            if (callback != null)
            {
                callback();
            }

            yield return new WaitForEndOfFrame();
        }

        private System.Collections.IEnumerator ShootRoutine(int times, float firerate, System.Action callback = null)
        {
            for (int i = 0; i < times; i++)
            {
                // Only sets the animation trigger; the bullet, sound, particles and shake come
                // from AnimationEvent_ShootRecoil.
                m_Anim.SetTrigger("shoot");
                yield return new WaitForSeconds(firerate);
            }

            if (callback != null)
            {
                callback();
            }

            yield return new WaitForEndOfFrame();
        }

        public void AnimationEvent_LandingHitGround()
        {
            // Landing impact: a shake, the impact effect at the boss position, and impact audio
            // only when a GameMaster instance exists.
            m_CameraShake.Shake(0.7f, 0.65f);
            if (impactEffect != null)
            {
                Instantiate(impactEffect, base.transform.position, Quaternion.identity);
            }
            if (Singleton<GameMaster>.Instance != null)
            {
                impactAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
            }
        }

        public void AnimationEvent_Jump()
        {
            m_CameraShake.Shake(0.45f, 0.65f);
            if (liftEffect != null)
            {
                Instantiate(liftEffect, base.transform.position, Quaternion.identity);
            }
            if (Singleton<GameMaster>.Instance != null)
            {
                liftAudio.PlayAudio(Singleton<GameMaster>.Instance.audioSourcePrefab, transform);
            }
        }

        public void AnimationEvent_ShootRecoil()
        {
            m_CameraShake.Shake(0.25f, 0.5f);
            // Spawns defaultBullet at barrelEnd's position and rotation, and plays a shot sound
            // only when shootAudioSource is idle and clips exist.
            if (defaultBullet != null)
            {
                Instantiate(defaultBullet, barrelEnd.position, barrelEnd.rotation);
            }
            if (shootAudioSource != null)
            {
                if (shootAudioSource.isPlaying == false && shootAudio.Length > 0)
                {
                    shootAudio.PlayAudio(tempAudioSource, transform);
                }
            }
            // Starts the first particle system not already playing, so rapid shots spread across
            // the array; if all of them are busy, none restarts.
            for (int i = 0; i < shootParticles.Length; i++)
            {
                if (shootParticles[i].isPlaying == false)
                {
                    shootParticles[i].Play();
                    break;
                }
            }
        }


    }
}
