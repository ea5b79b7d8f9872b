/*
 * Moves the player with a CharacterController using acceleration and friction. Each unpaused,
 * unlocked frame it reads the stick axes, applies the disoriented inversion and a dead zone, turns
 * the input into a facing target and an acceleration, then applies friction and simple gravity.
 * Rotation toward the facing target runs even while movement is locked. Timed locks and slows run
 * as coroutines that later calls extend rather than restart. A slow writes directly to the shared
 * session MovementSpeed and restores it when the slow ends or when the component is disabled.
 */
using System;
using System.Collections;

using UnityEngine;
using Rewired;
using NORTEZA;

namespace RogueAdventure
{
	public class PlayerMovement : PlayerComponent, ISlowable
	{
		public event Action OnMove;

		public float acceleration = 10;
		public float deceleration = 15;
		public float friction = 6;

		public Transform characterTrans;
		public Transform projectileTransRotator;

		public float characterTransForwardLerpSpeed;
		public Vector3 CurrentDirectionTarget
		{
			get { return m_CharacterTransForwardTarget; }
		}

		private CharacterController m_CharacterController;
		private Vector3 m_Direction;
		private Vector3 m_Velocity;
		private bool m_IsLocked;
		private float m_CurrentLockedTime;

		private Vector3 m_CharacterTransForwardTarget;

		private bool m_IsSlowedDown;
		public float m_CurrentSlowDownTime;
		/// <summary>
		/// Session speed saved when a slow begins. It is written back when the slow ends or on
		/// OnDisable.
		/// </summary>
		private float m_OriginalMovementSpeed;

		public float MOVSPEED;

		private PlayerTemporaryItems m_PlayerTemporaryItems;

		protected override void Awake()
		{
			base.Awake();

			m_CharacterController = GetComponent<CharacterController>();
			// Snaps the starting height to 1.18 and keeps x and z.
			transform.position = new Vector3(transform.position.x, 1.18f, transform.position.z);

			m_PlayerTemporaryItems = GetComponent<PlayerTemporaryItems>();
		}

		public void SetDirection(Vector3 direction)
		{
			m_Direction = direction;
		}

		public void Slow(float amount, float time)
		{
			if (!m_IsSlowedDown)
			{
				StartCoroutine(SlowRoutine(amount, time));
			}
			else
			{
				// Tap into already existing co-routine instead or start a new one
				m_CurrentSlowDownTime += time;
			}
		}

		void Update()
		{
            if (GameMaster.Instance.CurrentGameState == GameMaster.GameState.Paused)
            {
                return;
            }

			if (transform.position.y > 0)
			{
				Vector3 test = transform.position;
				test.Set(transform.position.x, 0, transform.position.z);
			}

			if (m_CharacterTransForwardTarget != Vector3.zero)
			{
				// The body turns smoothly toward the target, while the projectile rotator snaps to
				// it at once.
				characterTrans.rotation = Quaternion.Lerp(characterTrans.rotation,
															Quaternion.LookRotation(m_CharacterTransForwardTarget, Vector3.up),
															characterTransForwardLerpSpeed * Time.deltaTime);

				projectileTransRotator.rotation = Quaternion.LookRotation(m_CharacterTransForwardTarget, Vector3.up);
			}

			// Lock movement if necessary
			if (m_IsLocked)
			{
				return;
			}

			// Transform movement depends on axes being right, which they are not apparently
			m_Direction = new Vector3(-m_Player.GetAxisRaw("MoveVertical"), 0, m_Player.GetAxisRaw("MoveHorizontal"));

			if (m_PlayerTemporaryItems != null)
			{
				if (m_PlayerTemporaryItems.IsActive(TemporaryItem.E_TemporaryItems.Disoriented))
				{
					m_Direction = new Vector3(m_Direction.x * -1, 0, m_Direction.z * -1);
				}
			}

			// Dead zone: inputs with a magnitude below 0.4 count as no input, and the last facing
			// target stays.
			if (m_Direction.magnitude < 0.4f)
			{
				m_Direction = Vector3.zero;
			}

			if (m_Direction != Vector3.zero)
			{
				// Rotates the input a quarter turn in the ground plane: direction (-1,0,0) from
				// full vertical input faces (0,0,1), and (0,0,1) from full horizontal input faces
				// (1,0,0).
				m_CharacterTransForwardTarget = new Vector3(m_Direction.z, 0, -m_Direction.x).normalized;

				if (OnMove != null)
				{
					OnMove.Invoke();
				}
			}

			Move();

			if (IsPlayerInAir())
			{
				// Gravity accumulates at 9.81 per second squared only while the raycast finds no
				// ground. On ground the vertical speed is cleared.
				m_Velocity.y -= 9.81f * Time.deltaTime;
			}
			else
			{
				m_Velocity.y = 0;
			}

			// Apply
			m_CharacterController.Move(m_Velocity * Time.deltaTime);
		}

		public void SetCharacterDirection(Vector3 direction)
		{
			m_CharacterTransForwardTarget = direction;
		}

		public void LockMovement(float time)
		{
			// If already locked we add the time
			if (m_IsLocked)
			{
				m_CurrentLockedTime += time;
				return;
			}

			StartCoroutine(DoLockMovement(time));
		}

		public void SetVelocityToZero()
		{
			m_Velocity = Vector3.zero;
		}

		/// <summary>
		/// Counts down the shared m_CurrentLockedTime, so time added by LockMovement during the
		/// lock prolongs this loop.
		/// </summary>
		private IEnumerator DoLockMovement(float time)
		{
			m_CurrentLockedTime = time;
			m_IsLocked = true;

			while (m_CurrentLockedTime > 0)
			{
				m_CurrentLockedTime -= Time.deltaTime;
				yield return null;
			}

			m_IsLocked = false;
		}

		private IEnumerator SlowRoutine(float amount, float time)
		{
			m_IsSlowedDown = true;

			m_OriginalMovementSpeed = GameMaster.Instance.CurrentSessionAttributes.MovementSpeed;
			// amount is a fraction of the current speed: 0.3 on a speed of 10 gives 7.
			GameMaster.Instance.CurrentSessionAttributes.MovementSpeed = m_OriginalMovementSpeed - m_OriginalMovementSpeed * amount;

			m_CurrentSlowDownTime = time;

			while (m_CurrentSlowDownTime > 0)
			{
				m_CurrentSlowDownTime -= Time.deltaTime;
				yield return null;
			}

			GameMaster.Instance.CurrentSessionAttributes.MovementSpeed = m_OriginalMovementSpeed;
			m_IsSlowedDown = false;
		}

		private void Move()
		{
			// The raw input is not normalized, so a diagonal input of magnitude up to about 1.41
			// raises wishSpeed by that factor.
			Vector3 wishDir = new Vector3(m_Direction.x, 0, m_Direction.z);
			wishDir = transform.TransformDirection(wishDir);

		    bool isSnoozed = m_PlayerTemporaryItems != null && m_PlayerTemporaryItems.IsActive(TemporaryItem.E_TemporaryItems.Snooze);
		    // Snooze overrides the session speed with a fixed 3.5.
		    float movementSpeed = isSnoozed ? 3.5f : GameMaster.Instance.CurrentSessionAttributes.MovementSpeed;
		    float wishSpeed = wishDir.magnitude * movementSpeed;

			Accelerate(wishDir, wishSpeed, acceleration);
			ApplyFriction(1.0f);
		}

		private bool IsPlayerInAir()
		{
			// Casts from half a unit above the position down 0.5 units, so only ground reaching
			// the position's own height counts as grounded.
			Vector3 origin = transform.position + Vector3.up * 0.5f;

			Ray ray = new Ray(origin, Vector3.down);
			bool hitGround = Physics.Raycast(ray, 0.5f);

			if (hitGround)
			{
				return false;
			}

			return true;
		}

		private void Accelerate(Vector3 direction, float wishSpeed, float accel)
		{
			// Velocity is projected onto the wish direction, and speed is added only up to
			// wishSpeed. For example, with wishSpeed 5, current speed 0, accel 10 and dt 0.02,
			// accelSpeed is 1.
			float currentSpeed = Vector3.Dot(m_Velocity, direction);
			float addSpeed = wishSpeed - currentSpeed;

			if (addSpeed <= 0)
			{
				return;
			}

			float accelSpeed = accel * Time.deltaTime * wishSpeed;

			if (accelSpeed > addSpeed)
			{
				accelSpeed = addSpeed;
			}

			m_Velocity.x += accelSpeed * direction.x;
			m_Velocity.z += accelSpeed * direction.z;
		}

		private void ApplyFriction(float frictionMultiplier)
		{
			// NaN components are read as zero, so a bad velocity does not spread through the
			// magnitude.
			float x = float.IsNaN(m_Velocity.x) ? 0 : m_Velocity.x;
			float y = float.IsNaN(m_Velocity.y) ? 0 : m_Velocity.y;
			float z = float.IsNaN(m_Velocity.z) ? 0 : m_Velocity.z;
			
			Vector3 velocity = new Vector3(x, y, z);
			velocity.y = 0;

			float speed = velocity.magnitude;
			float drop = 0;
			// Below the deceleration speed, friction uses the acceleration value as its base;
			// above it, friction scales with the speed. For example, speed 5, deceleration 15,
			// acceleration 10, friction 6 and dt 0.02 give a drop of 1.2 and a factor of 3.8 / 5 =
			// 0.76.
			float control = speed < deceleration ? acceleration : speed;

			drop = control * frictionMultiplier * friction * Time.deltaTime;

			float newSpeed = 0;
			newSpeed = speed - drop;
			if (newSpeed < 0)
			{
				newSpeed = 0;
			}
			else
			{
				newSpeed /= speed;
			}

			// A zero speed with a zero drop gives 0/0, and this turns that into a stop.
			if (float.IsNaN(newSpeed))
			{
				newSpeed = 0;
			}

			m_Velocity.x *= newSpeed;
			m_Velocity.z *= newSpeed;
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			// A disabled object stops its coroutines, so the slow's restore step would never run.
			// The speed is restored here instead.
			if (m_IsSlowedDown)
			{
				GameMaster.Instance.CurrentSessionAttributes.MovementSpeed = m_OriginalMovementSpeed;
			}
		}
	}
}
