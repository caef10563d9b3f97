/*
 * Holds the tuning for the first stage of Danu: one idle time and four attacks, namely thorns,
 * cross ray, fake faces and head projection. Each attack has a chance on a 0–100 slider and its
 * own timing values. Thorns, cross ray and fake faces each carry a damage payload; head projection
 * has none here. All fields are public and read directly.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cathedral/Danu Stage A", fileName = "DanuStageA")]
    public class DanuStageASettings : EnemyData
    {
        public float IdleTime = 2f;
        
        [Header("Thorns")]
        [Range(0, 100)]
        public float ThornsChance = 10f;
        public float ThornsHeadMoveSpeed = 3f;
        [Space]
        public float ThornParticlesTime = 1f;
        public float ThornsDelayAfterParticles = 1f;
        public float ThornsDuration = 1f;
        public float ThornsDelayNextAttack = 1f;
        public int ThornsAttacks = 3;
        /// <summary>
        /// This field has no initializer, so it starts at 0, while ThornsHorizontalIncrement below
        /// starts at 1.
        /// </summary>
        public int ThornsVerticalIncrement;
        [Space] 
        public int ThornsInitialVertical = 1;
        public float ThornsVerticalSpacing = 1f;
        public int ThornsVerticalPoints = 1;
        [Space] 
        public int ThornsInitialHorizontal = 1;
        public float ThornsHorizontalSpacing = 1f;
        public int ThornsHorizontalPoints = 3;
        public int ThornsHorizontalIncrement = 1;

        public DamageData ThornsDamage;
        
        [Header("Cross Ray")]
        [Range(0, 100)]
        public float CrossRayChance = 30f;
        public float CrossRayChargeDuration = 1.5f;
        public float CrossRayDuration = 1f;
        public float CrossRayDelayAfterAttack = 0.5f;
        public DamageData CrossRayDamage;

        [Header("Fake Faces")]
        [Range(0, 100)]
        public float FakeFacesChance = 30f;
        public float FakeFacesWaitTime = 2f;
        public float FakeFacesSphereSpeed = 8f;
        public float FakeFacesDelayToShoot = 0.5f;
        public float FakeFacesDelayAfterShoot = 1f;
        public float FakeFacesDamageDuration = 2f;
        public DamageData FakeFacesSphereDamage;

        [Header("Head Projection")]
        [Range(0, 100)]
        public float HeadProjectionChance = 30f;
        public float HeadProjectionTelegraphSpeed = 3f;
        public float HeadProjectionTelegraphDistance = 0.5f;
        public float HeadProjectionTelegraphTime = 0.5f;
        public float HeadProjectionSpeed = 5f;
        public float HeadProjectionDownDistance = 1.5f;
        public float HeadProjectionHorizontalDistance = 2f;
        public float HeadProjectionTransitionTime = 1f;
        public float HeadProjectionExpandedTime = 2f;
        
    }
}
