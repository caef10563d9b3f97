/*
 * Base type for the effects that a potion runs when it is drunk.
 */
using System;
using Eltato.BattleSystem;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public abstract class PotionEffect : SkillEffect
    {
        
    }
}
