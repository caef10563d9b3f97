/*
 * Adds maxHPPercentage to the player's max HP percentage on Start and removes it on End. Update
 * always returns false, so the effect lasts until End is called.
 */
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.SkillEffects
{
    public class HeathPointsPercentage : EquipmentEffect
    {
       [SerializeField] private float maxHPPercentage = 80;
       
       public override void Start()
       {
           PlayerReference.Attributes.ModifyMaxHPPercentage(maxHPPercentage);   
       }

       public override bool Update()
       {
           return false;
       }

       public override void End()
       {
           PlayerReference.Attributes.ModifyMaxHPPercentage(-maxHPPercentage);   
       }
    }
}
