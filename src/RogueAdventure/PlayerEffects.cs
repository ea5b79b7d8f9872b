/*
 * Plays the player's visual and audio feedback. It shows an attack particle effect and sound on
 * the static attack event, and on this object's own damage event it plays a hurt sound, a hurt
 * animation and a texture flash. It spawns a death effect on the static death event. The attack
 * effect is a single child instance that ChangeAttackEffect replaces. The hit flash blinks a
 * shared material by swapping its main texture.
 */
using System.Collections;

using UnityEngine;
using NORTEZA;

namespace RogueAdventure
{
	public class PlayerEffects : PlayerComponent
	{
		[Header("AttackEffects")]
		public Transform AttackTransform;
		public GameObject AttackEffect;
		private ParticleSystem m_ActiveAttackEffect;

		public AudioClip[] AttackAudio;
		public AudioSource AttackAudioSource;

		[Space(5)]
		[Header("TakeDamageEffects")]
		public Transform TakeDamageTransform;
		public GameObject TakeDamageEffect;
		private ParticleSystem m_ActiveTakeDamageEffect;

		public AudioClip[] TakeDamageAudio;
		public AudioSource TakeDamageAudioSource;

		[Header("DeathEffects")]
		[Space(5)]
		public GameObject deathEffect;

		[Space(5)]
		[Header("FlashOnHit")]
		public Material materialToFlash;
		public float timeBetweenFlashes;
		public int timesToFlash;
		/// <summary>
		/// Main texture captured in Awake. FlashOnHit restores it after blanking the material.
		/// </summary>
		private Texture m_FlashTexture;

		private PlayerCharacter m_playerCharacter;

		protected override void Awake()
		{
			base.Awake();

			m_playerCharacter = GetComponent<PlayerCharacter>();

			if (materialToFlash != null)
			{
				m_FlashTexture = materialToFlash.mainTexture;
			}
		}

		private void Start()
		{
			// Builds the initial attack effect from the inspector prefab. The effect only appears
			// once this has run.
			ChangeAttackEffect(AttackEffect);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			PlayerAttack.OnAttack += HandleOnAttack;
			// Subscribes to this object's own PlayerHealth instance. The attack and death events
			// are static and are not tied to this object.
			GetComponent<PlayerHealth>().OnTakeDamage += HandleOnTakeDamage;
			PlayerHealth.OnPlayerDeath += HandlePlayerDeath;
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			PlayerAttack.OnAttack -= HandleOnAttack;
			GetComponent<PlayerHealth>().OnTakeDamage -= HandleOnTakeDamage;
			PlayerHealth.OnPlayerDeath -= HandlePlayerDeath;
		}

		private void HandlePlayerDeath()
		{
			// Instantiate death effect
			if (deathEffect != null)
			{
				Instantiate(deathEffect, transform.position, Quaternion.identity);
			}
		}

		public void ChangeAttackEffect(GameObject effect)
		{
			// Destroy the current AttackEffect if there is any
			if (m_ActiveAttackEffect != null)
			{
				// Removes the previous instance, so at most one attack effect sits under
				// AttackTransform.
				Destroy(m_ActiveAttackEffect.gameObject);
			}

			m_ActiveAttackEffect = effect.InstantiateToParent(AttackTransform)
												.GetComponent<ParticleSystem>();

			// Places the effect half a unit along the parent's local forward axis.
			m_ActiveAttackEffect.transform.localPosition = new Vector3(0, 0, 0.5f);
		}

		void HandleOnAttack()
		{
			if (m_ActiveAttackEffect != null)
			{
				m_ActiveAttackEffect.Play();
			}

			if (AttackAudioSource != null && AttackAudio.Length > 0)
			{
				AttackAudioSource.PlayOneShot(AttackAudio.GetRandom());
			}
		}

		void HandleOnTakeDamage()
		{
			if (TakeDamageAudioSource != null && TakeDamageAudio.Length > 0)
			{
				TakeDamageAudioSource.PlayOneShot(TakeDamageAudio.GetRandom());
			}

			if (materialToFlash != null)
			{
				StartCoroutine(FlashOnHit());
			}


			if (m_playerCharacter.Anim != null)
			{
				// Random.Range with int arguments excludes the upper bound, so this fires
				// take_damage_01 or take_damage_02.
				m_playerCharacter.Anim.SetTrigger("take_damage_0" + Random.Range(1, 3));
			}
		}

		IEnumerator FlashOnHit()
		{
			Texture tex = m_FlashTexture;

			// Each pass blanks the texture and then restores it, so a full flash lasts 2 *
			// timesToFlash * timeBetweenFlashes; for example, 3 flashes at 0.1 s take 0.6 s.
			for (int i = 0; i < timesToFlash; i++)
			{
				materialToFlash.mainTexture = null;
				yield return new WaitForSeconds(timeBetweenFlashes);

				materialToFlash.mainTexture = tex;
				yield return new WaitForSeconds(timeBetweenFlashes);

			}

			// Restores the texture even when timesToFlash is 0 or less.
			materialToFlash.mainTexture = tex;
		}
	}
}
