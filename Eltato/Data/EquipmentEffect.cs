/*
 * Adds to a skill effect the trigger that decides when an equipment item fires it.
 */
using System;
using Eltato.BattleSystem;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public abstract class EquipmentEffect : SkillEffect
    {
        public EffectTrigger EffectTrigger => effectTrigger;
        
        [SerializeField] private EffectTrigger effectTrigger;
    }
}
