/*
 * Declares the contracts that gameplay objects share, so systems can act on them by capability.
 * These cover objectives that start and complete, collectables, things that take damage and report
 * death, slowing, stunning, interaction, aiming, and interchangeable enemy movement and attack
 * behaviours.
 */
using UnityEngine;

namespace RogueAdventure
{
    public interface IObjective
    {
        void StartObjective();
        void CompleteObjective();
        bool IsRunning();
        bool IsCompleted();
    }

    public interface ICollectable
    {
        bool IsCollectable();
        /// <summary>
        /// Callers that omit the argument get silently as false.
        /// </summary>
        void Collect(bool silently = false);
    }

    public interface IDamageable
    {
        void TakeDamage(int amount, DamageType damageType, bool isCrit);
        bool IsDead();

        event System.Action<IDamageable> OnDeath;
        event System.Action OnDamage;
    }

    /// <summary>
    /// Passed with each hit so receivers can tell world, collision and projectile damage apart.
    /// </summary>
    public enum DamageType
    {
        World,
        Collision,
        Projectile,
        None
    }

    public interface ISlowable
    {
        void Slow(float amount, float time);
    }

    public interface IStunnable
    {
        void Stun(float time);
    }

    public interface IEnemyMovement
    {
        void Move();
        void UpdateMovement();
        void ChangeDirection();
        void ChangeDirection(Enemies.EnemyMovement.Direction direction);
        void ChangeDirectionToOpposite();
        void Stop();
        bool IsMoving();
        Vector3 GetCurrentDirection();
    }

    public interface IEnemyAttack
    {
        bool CanAttack(Transform target);
        void Attack(System.Action<bool> attackCompleted);
        void UpdateAttack();
    }

    /// <summary>
    /// IAttackType and IMovementType each offer a plain call, an overload taking a bool callback,
    /// and Stop to end the action.
    /// </summary>
    public interface IAttackType
    {
        void Attack();
        void Attack(System.Action<bool> callback);
        void Stop();
    }

    public interface IMovementType
    {
        void Move();
        void Move(System.Action<bool> callback);
        Vector3 GetDirection();
        void Stop();
    }

    public interface IInteractable
    {
        void Interact();
        void ShowInteractionPanel();
        void HideInteractionPanel();
    }

    public interface IAimable
    {
        void Aim(bool aimed);
    }
}
