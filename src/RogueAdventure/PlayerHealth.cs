/*
 * Manages player health, which is stored in the GameMaster's current session attributes, so other
 * systems read and write the same value. TakeDamage passes each hit through a fixed order of
 * guards: invulnerability, already dead, the sweet-poison, vaccination and rocksolid card effects.
 * It then subtracts the amount and either runs the death path or grants invulnerability. Update
 * counts the invulnerability timer down and switches the character outline colour once on each
 * change of state. Static events serve global listeners, and instance events serve components on
 * this object.
 */
using System;

using UnityEngine;
using NORTEZA;
using RogueAdventure.UI;
using NORTEZA.Helpers;
using RogueAdventure.Cards;

namespace RogueAdventure
{
	public class PlayerHealth : PlayerComponent, IDamageable
	{
		public static event Action<int>	OnPlayerHealthChanged;
		public static event Action OnPlayerDeath;
		public static event Action OnPlayerTakeDamage;
		public static event Action<int> OnPlayerHealthIncreased;
		public static event Action<int> OnPlayerHealthDecreased;

		public event Action<IDamageable> OnDeath;
		public event Action OnDamage;
		public event Action OnTakeDamage;
		public event Action OnVaccinationDepleted;

		private float m_CurrentInvulnerabilityTime;
		private PlayerMovement m_Movement;

		public AudioClip GainHealthAudio;
		public GameObject GainHealthEffect;

		public bool IsOnCooldown
		{
			// True while the post-hit invulnerability timer runs. TakeDamage ignores every hit
			// during this time.
			get { return m_CurrentInvulnerabilityTime > 0; }
		}

		public Color colorInvulnerable;
		public Color colorDefault;

		private bool m_CardVaccination;
		private bool m_CardSweetPoison;
		private bool m_CardRocksolid;
		private PlayerCharacter m_PlayerCharacter;

		private bool m_InvulnerabilityOutlineSet;

		protected override void Awake()
		{
			base.Awake();

			m_PlayerCharacter = GetComponent<PlayerCharacter>();
			m_Movement = GetComponent<PlayerMovement>();
		}

		private void Start()
		{
			// The starting vaccination charge comes from whether the Antihistamine card is active.
			// AddVaccination can grant it again later.
			m_CardVaccination = CardMaster.Instance.IsCardActivated(Card.CardType.Antihistamine);
		}

		public void SetInvulnerabilityTime(float amount, bool forced = false)
		{
			// An unforced call never shortens or extends a running invulnerability window.
			if (!forced && m_CurrentInvulnerabilityTime > 0)
			{
				return;
			}
				
			m_CurrentInvulnerabilityTime = amount;
		}

		void Update()
		{
			if (m_CurrentInvulnerabilityTime > 0)
			{
				m_CurrentInvulnerabilityTime -= Time.deltaTime;

				// The flag makes the outline change once at the start and once at the end of each
				// window, rather than every frame.
				if (!m_InvulnerabilityOutlineSet)
				{
					m_InvulnerabilityOutlineSet = true;
					m_PlayerCharacter.SetOutlineColor(colorInvulnerable);
				}
			}
			else if (m_InvulnerabilityOutlineSet)
			{
				m_InvulnerabilityOutlineSet = false;
				m_PlayerCharacter.SetOutlineColor(colorDefault);
			}
		}

		public bool IsDead()
		{
			return GameMaster.Instance.CurrentSessionAttributes.CurrentHealth <= 0;
		}

		public void TakeDamage(int amount, DamageType damageType, bool isCrit)
		{
			if (IsOnCooldown)
			{
				return;
			}

			if (GameMaster.Instance.CurrentSessionAttributes.CurrentHealth <= 0)
			{
				return;
			}

			// Sweet poison cancels only collision damage. Other damage types go on to the later
			// checks.
			if (m_CardSweetPoison && damageType == DamageType.Collision)
			{
				return;
			}

			// A vaccination charge absorbs one whole hit and grants invulnerability. It is checked
			// before rocksolid, so the charge is used up even when rocksolid would have blocked
			// the hit.
			if (m_CardVaccination)
			{
				m_CardVaccination = false;
				SetInvulnerabilityTime(GameMaster.Instance.CurrentSessionAttributes.TakeDamageInvulnerabilityTime);

				if (OnVaccinationDepleted != null)
				{
					OnVaccinationDepleted.Invoke();
				}

				return;
			}

			if(m_CardRocksolid)
			{
				return;
			}

			GameMaster.Instance.CurrentSessionAttributes.CurrentHealth -= amount;

			if (OnPlayerHealthDecreased != null)
			{
				OnPlayerHealthDecreased.Invoke(GameMaster.Instance.CurrentSessionAttributes.CurrentHealth);
			}

			// Any hit that reaches the health change briefly freezes movement for 0.1 s, and the
			// death path does so too.
			m_Movement.LockMovement(.1f);

			// Death disables input and plays the dead animation, but grants no invulnerability.
			// Later hits are rejected by the health check above.
			if (GameMaster.Instance.CurrentSessionAttributes.CurrentHealth <= 0)
			{
				PlayerCharacter character = GetComponent<PlayerCharacter>();
				character.DisableInput();

				character.Anim.SetTrigger("dead");

				if (OnPlayerDeath != null)
				{
					OnPlayerDeath.Invoke();
				}

				if (OnDeath != null)
				{
					OnDeath.Invoke(this);
				}
			}
			else
			{
				SetInvulnerabilityTime(GameMaster.Instance.CurrentSessionAttributes.TakeDamageInvulnerabilityTime);

				if (OnTakeDamage != null)
				{
					OnTakeDamage.Invoke();
				}

				if (OnPlayerTakeDamage != null)
				{
					OnPlayerTakeDamage.Invoke();
				}
			}
		}

		public void AddHealth(int amount)
		{
			GameMaster.Instance.CurrentSessionAttributes.CurrentHealth += amount;

			if (GainHealthAudio != null)
			{
				AudioSource audio = GetComponent<AudioSource>();

				// Skips the heal sound if this AudioSource is already playing, so quick heals
				// don't stack the sound.
				if (!audio.isPlaying)
				{
					audio.PlayOneShot(GainHealthAudio);
				}
			}

			if (GainHealthEffect != null)
			{
				GameObject effect = Instantiate(GainHealthEffect, transform.position, Quaternion.identity);
				// The spawned heal effect is removed after 3 seconds.
				Destroy(effect, 3);
			}

			if (OnPlayerHealthIncreased != null)
			{
				OnPlayerHealthIncreased.Invoke(GameMaster.Instance.CurrentSessionAttributes.CurrentHealth);
			}
		}

		public void AddVaccination()
		{
			m_CardVaccination = true;
		}

		public void AddSweetPoison()
		{
			m_CardSweetPoison = true;
		}

		public void SetRocksolid(bool isRocksolid)
		{
			m_CardRocksolid = isRocksolid;
		}

		/// <summary>
		/// Pushes the current health to the HUD when it loads.
		/// </summary>
		protected override void DoHandleHUDLoaded()
		{
			UIHUDCanvas.Instance.InitHealth(GameMaster.Instance.CurrentSessionAttributes.CurrentHealth);
		}
	}
}
