/*
 * Handles the player's shooting: each update it reads the attack buttons, aims, and fires one
 * projectile per fire point once the attack interval has passed, spending one unit of power per
 * shot and switching to reloading when power runs out or Reload is pressed. A single timer,
 * m_CurrentTime, counts the time since the last shot and, while reloading, the time since the
 * reload began. Card flags read once in Start change firing, cost, direction and reload. Static
 * events tell other code about shots, reloads and power changes, and shooting waits while the
 * weapon is hidden or a lock runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RogueAdventure.Cards;

namespace RogueAdventure
{
    public class PlayerAttack : PlayerComponent
    {
        /// <summary>
        /// These events are static, so subscribers hear from whichever PlayerAttack raises them.
        /// </summary>
        public static event Action OnAttack;
        public static event Action OnPlayerAttackPressed;
        public static event Action OnPlayerAttackReleased;
        /// <summary>
        /// Raised with true and the recharge time when a reload starts, and with false and the
        /// fraction m_CurrentTime / m_RechargeTime when it ends.
        /// </summary>
        public static event Action<bool, float> OnPlayerAttackReload;
        /// <summary>
        /// Carries the current power first, then the session maximum.
        /// </summary>
        public static event Action<int, int> OnPowerCapacityChanged;

        /// <summary>
        /// Prefab spawned at each fire point; the ToySoldier card also reads it to spawn its burst
        /// copies.
        /// </summary>
        public GameObject baseProjectile;

        public Transform[] projectileTrans;

        public PlayerCharacter characterComponent;

        public GameObject reloadIndicator;
        public Color reloadIndicatorColor;

        public AudioClip reloadStartAudio;
        public AudioClip reloadCompleteAudio;
        public AudioClip outOfAmmoAudio;

        public AudioSource reloadAudioSource;

        private PlayerMovement m_Movement;
        private PlayerHealth m_Health;

        /// <summary>
        /// Set through SetWeaponVisibility by PlayerCharacter; while false, shots and reload
        /// completion are held back.
        /// </summary>
        private bool m_WeaponIsVisible;

        private Vector3[] m_AttackDirections = new Vector3[] { new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(1, 0, 0), new Vector3(-1, 0, 0) };

        public float RechargeDecrease;

        /// <summary>
        /// Cached copy of the session recharge time, refreshed in DoHandleAttributeChange; the
        /// reload end check uses it, while the Guardian invulnerability reads the live attribute.
        /// </summary>
        private float m_RechargeTime;

        private int m_CurrentPowerCapacity;

        /// <summary>
        /// The setter raises OnPowerCapacityChanged on every assignment, even an unchanged one, and
        /// does not clamp the value.
        /// </summary>
        private int CurrentPowerCapacity
        {
            get { return m_CurrentPowerCapacity; }
            set
            {
                m_CurrentPowerCapacity = value;

                if (OnPowerCapacityChanged != null)
                    OnPowerCapacityChanged(m_CurrentPowerCapacity, NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity);
            }
        }

        /// <summary>
        /// Seconds since the last shot, or since the reload started while m_IsReloading is true.
        /// </summary>
        private float m_CurrentTime;

        private float m_NextShot;

        private bool m_IsReloading;

        /// <summary>
        /// Set by DoLockShooting; m_CurrentLockedTime is the time left and can be extended by
        /// LockShooting.
        /// </summary>
        private bool m_IsLocked;
        private float m_CurrentLockedTime;

        /// <summary>
        /// Card states are read once in Start, so a card activated later is not seen by this
        /// instance.
        /// </summary>
        private bool m_HasHydrocortisone = false;
        private bool m_CardUnstoppableActivated = false;
        private bool m_CardJokeBookActivated = false;
        private bool m_CardGuardianActivated = false;
        private bool m_CardReverseActivated = false;

        private PlayerTemporaryItems m_PlayerTemporaryItems;

        protected override void Awake()
        {
            base.Awake();

            m_Movement = GetComponent<PlayerMovement>();
            m_Health = GetComponent<PlayerHealth>();

            m_PlayerTemporaryItems = GetComponent<PlayerTemporaryItems>();
        }

        private void Start()
        {
            // Each instance starts with full power.
            CurrentPowerCapacity = NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity;

            m_HasHydrocortisone = CardMaster.Instance.IsCardActivated(Card.CardType.Hydrocortisone);
            m_CardUnstoppableActivated = CardMaster.Instance.IsCardActivated(Card.CardType.Unstoppable);
            m_CardJokeBookActivated = CardMaster.Instance.IsCardActivated(Card.CardType.JokeBook);
            m_CardGuardianActivated = CardMaster.Instance.IsCardActivated(Card.CardType.Guardian);
            m_CardReverseActivated = CardMaster.Instance.IsCardActivated(Card.CardType.Reverse);
        }

        public void SetWeaponVisibility(bool weaponVisible)
        {
            m_WeaponIsVisible = weaponVisible;
        }

        protected override void DoUpdate()
        {
            // Returning before the timer advances keeps paused time out of both the shot interval
            // and the reload.
            if (NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentGameState == GameMaster.GameState.Paused)
                return;

            m_CurrentTime += Time.deltaTime;

            // The timer still advances while locked or hidden, so a shot or a reload completion
            // can come on the first frame afterwards.
            if (m_IsLocked || !m_WeaponIsVisible)
                return;

            if (m_IsReloading)
            {
                // An attack press during a reload only plays the out-of-ammo sound.
                if (IsAttackingJustInput())
                {
                    reloadAudioSource.PlayOneShot(outOfAmmoAudio);
                }

                if (m_CurrentTime >= m_RechargeTime)
                {
                    CurrentPowerCapacity = NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity;
                    m_IsReloading = false;
                    // Setting the timer to the attack interval lets the next shot fire at once;
                    // e.g. interval 0.25 and recharge 1 send 0.25 with the reload event.
                    m_CurrentTime = NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed;

                    if (OnPlayerAttackReload != null)
                        OnPlayerAttackReload(false, m_CurrentTime / m_RechargeTime);

                    if (reloadIndicator != null)
                    {
                        GameObject reloadIndicatorInstance = Instantiate(reloadIndicator, transform.position + Vector3.up, Quaternion.identity);
                        reloadIndicatorInstance.GetComponent<UIWorldSpaceIndicator>().SetText("READY!", reloadIndicatorColor, 0.5f);
                    }

                    reloadAudioSource.PlayOneShot(reloadCompleteAudio);
                }
            }
            else
            {
                // A manual reload throws away the remaining power, even if only one shot was
                // spent.
                if (m_Player.GetButtonDown("Reload"))
                {
                    CheckForReload(true);
                }

                // IsAttacking is only checked, and the aim only updated, once the session attack
                // interval has passed.
                if (m_CurrentTime >= NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.AttackSpeed)
                {
                    if (IsAttacking())
                    {
                        // With the JokeBook card each shot has a 5% chance of being replaced by
                        // TriggerHappy; the seed mixes the time's hash with a random integer from
                        // 1 to 9. The early return skips the timer reset and power cost below.
                        if (m_CardJokeBookActivated)
                        {
                            System.Random r = new System.Random((Time.time.GetHashCode() + UnityEngine.Random.Range(1, 10)));
                            if (r.NextDouble() <= 0.05)
                            {
                                StartCoroutine(TriggerHappy());
                                return;
                            }
                        }

                        // Unstoppable fires without the short movement lock.
                        if (m_CardUnstoppableActivated)
                            Attack(false);
                        else
                            Attack();

                        m_CurrentTime = 0;

                        // With Hydrocortisone, a shot costs no power while the health component
                        // reports it is on cooldown.
                        if (m_HasHydrocortisone && m_Health.IsOnCooldown)
                        {
                        }
                        else
                        {
                            CurrentPowerCapacity--;
                        }

                        // Starts a reload automatically once the last unit is spent.
                        CheckForReload();
                    }
                }
            }
        }

        /// <summary>
        /// Fires one unlocked volley per remaining power unit, 0.03 s apart, then empties power and
        /// starts a reload; e.g. 3 power left gives three volleys. Power is not lowered inside the
        /// loop, so when it started full every volley counts as a first bullet.
        /// </summary>
        IEnumerator TriggerHappy()
        {
            for (int i = 0; i < CurrentPowerCapacity; i++)
            {
                Attack(false);

                yield return new WaitForSeconds(0.03f);
            }

            CurrentPowerCapacity = 0;
            CheckForReload();
        }

        /// <summary>
        /// Extends a running lock instead of starting a second coroutine; e.g. 0.2 s left plus
        /// LockShooting(0.5) leaves 0.7 s.
        /// </summary>
        public void LockShooting(float time)
        {
            if (m_IsLocked)
            {
                m_CurrentLockedTime += time;
            }
            else
            {
                StartCoroutine(DoLockShooting(time));
            }
        }

        private IEnumerator DoLockShooting(float time)
        {
            m_CurrentLockedTime = time;
            m_IsLocked = true;

            while (m_CurrentLockedTime > 0)
            {
                // Counts down per frame, so the lock ends on the first frame the remainder reaches
                // 0 or below.
                m_CurrentLockedTime -= Time.deltaTime;

                yield return null;
            }

            m_IsLocked = false;
        }

        protected override void DoHandleAttributeChange(SessionAttributes attributes)
        {
            // Refreshes the cached recharge time and re-sends the power pair so listeners see a
            // changed maximum.
            base.DoHandleAttributeChange(attributes);

            m_RechargeTime = attributes.RechargeTime;

            if (OnPowerCapacityChanged != null)
                OnPowerCapacityChanged(m_CurrentPowerCapacity, NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity);
        }

        /// <summary>
        /// Starts a reload when power is 0 or below, or always when manual is true: power is
        /// zeroed, the timer restarts, and listeners, the indicator and the sound are triggered.
        /// </summary>
        private void CheckForReload(bool manual = false)
        {
            if (CurrentPowerCapacity <= 0 || manual)
            {
                CurrentPowerCapacity = 0;
                // Guardian makes the player invulnerable for the session recharge time, covering
                // the reload.
                if (m_CardGuardianActivated)
                    m_Health.SetInvulnerabilityTime(NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.RechargeTime);
                m_IsReloading = true;
                m_CurrentTime = 0;

                if (OnPlayerAttackReload != null)
                    OnPlayerAttackReload(true, m_RechargeTime);

                if (reloadIndicator != null)
                {
                    GameObject reloadIndicatorInstance = Instantiate(reloadIndicator, transform.position + Vector3.up, Quaternion.identity);
                    reloadIndicatorInstance.GetComponent<UIWorldSpaceIndicator>().SetText("RELOADING", reloadIndicatorColor, 1.0f);
                }

                reloadAudioSource.PlayOneShot(reloadStartAudio);
            }
        }

        /// <summary>
        /// Raises OnAttack, plays the shoot trigger and spawns one projectile per fire point at its
        /// position and rotation; by default movement is locked for 0.167 s.
        /// </summary>
        private void Attack(bool lockMovement = true)
        {
            if (OnAttack != null)
                OnAttack();

            characterComponent.Anim.SetTrigger("shoot");

            if (lockMovement)
                m_Movement.LockMovement(167 * 0.001f);

            for (int i = 0; i < projectileTrans.Length; i++)
            {
                GameObject projectile = Instantiate(baseProjectile, projectileTrans[i].position, projectileTrans[i].rotation);
                PlayerProjectile playerProjectile = projectile.GetComponent<PlayerProjectile>();
                playerProjectile.owner = transform;
                playerProjectile.SetToOriginal();
                // Power is spent only after Attack returns, so this holds on the first shot after
                // a full reload; e.g. max 3 and power 3 mark the shot, then power drops to 2.
                if (m_CurrentPowerCapacity == NORTEZA.Helpers.Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity)
                {
                    playerProjectile.SetToFirstBullet();
                }
            }
        }

        /// <summary>
        /// True only on the frame one of the five attack buttons goes down.
        /// </summary>
        private bool IsAttackingJustInput()
        {
            if (m_Player.GetButtonDown("AttackUp") || m_Player.GetButtonDown("AttackDown") || m_Player.GetButtonDown("AttackRight") || m_Player.GetButtonDown("AttackLeft") || m_Player.GetButtonDown("Attack"))
            {
                return true;
            }

            return false;
        }

        private bool IsAttacking()
        {
            // Held direction buttons are summed: up plus right gives (1,0,1), and opposing buttons
            // cancel to zero, which leaves the aim unchanged; Attack replaces the sum with the
            // character's facing.
            Vector3 attackDirection = Vector3.zero;

            if (m_Player.GetButton("AttackUp"))
            {
                attackDirection += new Vector3(0, 0, 1);
            }
            if (m_Player.GetButton("AttackDown"))
            {
                attackDirection += new Vector3(0, 0, -1);
            }
            if (m_Player.GetButton("AttackRight"))
            {
                attackDirection += new Vector3(1, 0, 0);
            }
            if (m_Player.GetButton("AttackLeft"))
            {
                attackDirection += new Vector3(-1, 0, 0);
            }
            if (m_Player.GetButton("Attack"))
            {
                attackDirection = m_Movement.characterTrans.forward.normalized;
            }

            if (attackDirection != Vector3.zero)
            {
                // Reverse turns the direction 180 degrees about the vertical axis.
                if (m_CardReverseActivated)
                    attackDirection = Quaternion.Euler(0, 180, 0) * attackDirection;

                RaycastHit autoAimHit;
                // Auto-aim casts a sphere of radius 1.5 from half a unit up, reaching 4 units,
                // against the Enemy layer only.
                if (Physics.SphereCast(new Ray(transform.position + Vector3.up * 0.5f, attackDirection), 1.5f, out autoAimHit, 4, 1 << LayerMask.NameToLayer("Enemy")))
                {
                    if (autoAimHit.collider.tag == "Enemy")
                    {
                        // Snaps only within about 22 degrees of the input (a dot of 0.93); the
                        // direction is not yet normalized here, so for diagonal input the dot is
                        // scaled by about 1.41 and the cone widens.
                        if (Vector3.Dot(attackDirection, (autoAimHit.transform.position - transform.position).normalized) >= 0.93)
                        {
                            // A CustomAutoaimTarget supplies its own aim point; otherwise the
                            // enemy transform's position is used.
                            CustomAutoaimTarget target = autoAimHit.transform.GetComponent<CustomAutoaimTarget>();

                            if(target != null)
                            {
                                attackDirection = (target.GetPosition() - transform.position).normalized;
                            }
                            else
                            {
                                attackDirection = (autoAimHit.transform.position - transform.position).normalized;
                            }
                        }
                    }
                }

                // Both the character and the fire point rotator turn to the final direction.
                m_Movement.SetCharacterDirection(attackDirection.normalized);
                m_Movement.projectileTransRotator.rotation = Quaternion.LookRotation(attackDirection.normalized, Vector3.up);
            }

            // Only a new press fires, so holding a button keeps aiming but does not repeat shots.
            if (m_Player.GetButtonDown("AttackUp") || m_Player.GetButtonDown("AttackDown") || m_Player.GetButtonDown("AttackRight") || m_Player.GetButtonDown("AttackLeft") || m_Player.GetButtonDown("Attack"))
            {
                if (OnPlayerAttackPressed != null)
                    OnPlayerAttackPressed();

                return true;
            }

            return false;
        }

        private void AttackPressed(ref Action pressed)
        {
            if (OnPlayerAttackPressed != null)
                OnPlayerAttackPressed();

            if (pressed != null)
                pressed();
        }

        private void AttackReleased(ref Action released)
        {
            if (OnPlayerAttackReleased != null)
                OnPlayerAttackReleased();

            if (released != null)
                released();
        }
    }
}
