/*
 * One landed hit: the damage and who received it, with the damage's hit effects split into those
 * that act on the receiver and those that act on the sender.
 */
using System.Collections.Generic;
using System.Linq;

namespace Eltato.BattleSystem
{
    public class DamageInfo
    {
        public Damage Damage { get; }
        public IHittable Receiver { get; }
        public List<HitEffect> ReceiverEffects { get; }
        public List<HitEffect> SenderEffects { get; }

        public DamageInfo(Damage damage, IHittable receiver)
        {
            Damage = damage;
            Receiver = receiver;
            ReceiverEffects = damage.HitEffects.Where(effect => effect.AffectReceiver).ToList();
            SenderEffects = damage.HitEffects.Where(effect => effect.AffectSender).ToList();
        }
    }
}
