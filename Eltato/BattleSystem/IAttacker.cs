/*
 * The owner of a hit box or projectile: it is told about every hit its damage lands, so its own
 * hit effects can run.
 */
namespace Eltato.BattleSystem
{
    public interface IAttacker : IBattleEntity
    {
        void OnDamageDealt(DamageInfo damageInfo);
    }
}
