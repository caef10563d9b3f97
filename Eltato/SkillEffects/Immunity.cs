/*
 * Holds a damage type, exposed through Type. The only state the effect itself changes is its
 * finished flag: Start clears it and End sets it, so Update reports finished only after End.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class Immunity : EquipmentEffect
    {
        [SerializeField] private DamageType type;
        private bool isFinished;
        
        public DamageType Type => type;
        
        public override void Start()
        {
            isFinished = false;
        }

        public override bool Update()
        {
            return isFinished;
        }

        public override void End()
        {
            isFinished = true;
        }
    }
}
