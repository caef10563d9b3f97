/*
 * The triggers are flags that combine by bitwise OR; for example, Dash | TakeHit gives 10.
 */
using System;

namespace Eltato.Data
{
    [Flags] public enum EffectTrigger
    {
        Equip = 1, 
        Dash = 2,
        Dodge= 4,
        TakeHit = 8,
        DealtDamage = 16 ,
        RangeSecondary = 32
    }
}
