/*
 * A spell flies through what it can hit, damaging each target once on the way, and impacts only
 * on what cannot be hit (walls and ground) or when its lifetime ends.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Projectiles
{
    public class SpellProjectile : LifetimeProjectile
    {
        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.GetComponentInParent<IHittable>() != null) ApplyDamage(collision);
            else Impact();
        }
    }
}
