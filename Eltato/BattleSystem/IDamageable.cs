/*
 * A hittable thing with health, so hits lower it and callers can read how much is left.
 */
namespace Eltato.BattleSystem
{
    public interface IDamageable : IHittable
    {
        int CurrentHealth { get; }
        int MaxHealth { get; }
    }
}
