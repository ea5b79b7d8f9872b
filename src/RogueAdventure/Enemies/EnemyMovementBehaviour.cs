/*
 * Picks and drives an enemy's movement strategy. Awake builds an IEnemyMovement from the Type
 * field, Start calls Move on it, and Update calls UpdateMovement every frame. Stops, timed stops
 * and stuns all go through the same object. A timed stop resumes by invoking this component's Move
 * by name.
 */
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemyMovementBehaviour : MonoBehaviour, IStunnable
    {
        public MovementType Type;
        public GameObject stunEffect;
        public Vector3 stunEffectOffset;
        public float movementSpeed = 3f;
        public float followDistance = 5f;
        
        public enum MovementType
        {
            /// <summary>
            /// Static is -1 while the others count up from 0; these numbers are what a serialized
            /// Type field stores.
            /// </summary>
            Static = -1,
            WallToWall = 0,
            WallToWallEightDir = 1,
            WallToWallDiagonal = 2,
            FreeMovement = 3,
            WallToWallCharge = 4,
            FreeMovementFollow = 5
        }

        IEnemyMovement m_MyMovement;

        public IEnemyMovement CurrentMovement => m_MyMovement;

        void Awake()
        {
            SetMovement(Type);
        }

        /// <summary>
        /// Replaces the current strategy with a new one that starts with movement disabled, so
        /// calling this after Start leaves the enemy still until Move is called. A value not listed
        /// leaves the old strategy in place. Every type except Static uses the Rigidbody on this
        /// object.
        /// </summary>
        public void SetMovement(MovementType movementType)
        {
            Debug.Log("Setting movement: " + movementType);
            switch (movementType)
            {
                case MovementType.Static:
                    m_MyMovement = new StaticMovement(transform);
                    break;
                case MovementType.WallToWall:
                    m_MyMovement = new WallToWallMovement(transform, GetComponent<Rigidbody>(), movementSpeed);
                    break;
                case MovementType.WallToWallEightDir:
                    m_MyMovement = new WallToWallEightDirMovement(transform, GetComponent<Rigidbody>(), movementSpeed);
                    break;
                case MovementType.WallToWallDiagonal:
                    m_MyMovement = new WallToWallDiagonalMovement(transform, GetComponent<Rigidbody>(), movementSpeed);
                    break;
                case MovementType.WallToWallCharge:
                    // The charge variant gets a second speed of twice movementSpeed, which is 3
                    // and 6 with the default.
                    m_MyMovement = new WallToWallChargeMovement(transform, GetComponent<Rigidbody>(), movementSpeed, movementSpeed * 2f);
                    break;
                case MovementType.FreeMovement:
                    m_MyMovement = new FreeMovement(transform, GetComponent<Rigidbody>(), movementSpeed);
                    break;
                case MovementType.FreeMovementFollow:
                    m_MyMovement = new FreeMovementFollow(transform, GetComponent<Rigidbody>(), movementSpeed, followDistance);
                    break;
            }
        }
        
        void Start()
        {
            m_MyMovement.Move();
           
        }

        void Update()
        {
            m_MyMovement.UpdateMovement();
        }

        public void Move()
        {
            m_MyMovement.Move();
        }
        
        public void StopMovement(float time)
        {
            m_MyMovement.Stop();
            // Pending resumes are cancelled first, so stops do not stack: a 2 second stop followed
            // half a second later by a 3 second stop resumes 3 seconds after the second call. The
            // string must match the Move method's name.
            CancelInvoke("Move");
            Invoke("Move", time);
        }

        public void StopMovement()
        {
            m_MyMovement.Stop();
        }
        
        public void Stun(float time)
        {
            StopMovement(time);
            if(stunEffect != null)
            {
                var stunObj = Instantiate(stunEffect, transform.position + stunEffectOffset, Quaternion.identity);
                // The stun effect lasts half a second longer than the stun before it is destroyed.
                Destroy(stunObj, time + 0.5f);
            }
        }
    }
}
