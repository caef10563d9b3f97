/*
 * Something a hit box can hit: it takes the damage and tells listeners about each hit it took.
 */
using System;

namespace Eltato.BattleSystem
{
    public interface IHittable : IBattleEntity
    {
        event Action<DamageInfo> OnTakeDamage;

        void TakeDamage(Damage damage);
    }
}
