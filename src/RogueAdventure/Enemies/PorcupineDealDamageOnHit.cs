/*
 * On touching a Player-tagged collider, reverses the porcupine's movement, pauses it for half a
 * second, plays its attack animation and deals the inherited damage value as Collision damage.
 */
using UnityEngine;
using NORTEZA;

namespace RogueAdventure.Enemies
{
    public class PorcupineDealDamageOnHit : EnemyDealDamageOnHit
    {
        protected override void DoDealDamage(Collider col)
        {
            if (col.tag == "Player")
            {
                m_MovementBehaviour.CurrentMovement.ChangeDirectionToOpposite();
                m_MovementBehaviour.StopMovement(0.5f);
                m_Anim.SetTrigger("attack");

                IDamageable obj = col.GetComponent(typeof(IDamageable)) as IDamageable;
                if (obj != null)
                    obj.TakeDamage(damage, DamageType.Collision, false);
            }
        }
    }
}
