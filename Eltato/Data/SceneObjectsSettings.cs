/*
 * Collects the tuning for interactive scene objects into one asset: rope ring swings, hazard
 * damage and timing, pot drop tables, frog, rat and dog behaviour, and box and cocoon physics.
 * Each group is a private nested serializable class held in a single field. The asset exposes a
 * flat set of read-only properties that reach into those groups, so callers never see the
 * grouping, and fields can move between groups without touching callers. Values are only stored
 * and read here; the scene objects that use them apply them.
 */
using System;
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    /// <summary>
    /// CreateAssetMenu adds this asset type to Unity's Create menu under the given path and default
    /// file name.
    /// </summary>
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Scene Objects", fileName = "SceneObjects")]
    public class SceneObjectsSettings : ScriptableObject
    {
        #region Appearance/Hidden Fields
        /// <summary>
        /// The nested groups are private, so only this asset's properties can reach their fields.
        /// Unity still serializes them because the classes are Serializable and the fields holding
        /// them are SerializeField.
        /// </summary>
        [Serializable] private class RopeRingSettings
        {
            /// <summary>
            /// The offset may be negative, and the angle runs from 1 to 359. The inspector clamps
            /// only edits made there.
            /// </summary>
            [Range(-2, 2)] public float swingRadiusOffset = -0.5f;
            [Range(1, 359)] public float swingAngle = 110;
            [Range(0.1f, 5)] public float swingMinDistance = 1;
        }
        /// <summary>
        /// Three drop tables, one per pot weight, each exposed through its own property.
        /// </summary>
        [Serializable] private class PotDrop
        {
           public DropChanceData potLightDrop;
           public DropChanceData potMediumDrop;
           public DropChanceData potHeavyDrop;
        }

        [Serializable] private class ObstaclesSettings
        {
            public DamageData spikesDamageData;
            public DamageData lavaDamageData;
            public DamageData gasDamageData;

            public DamageData greatAxeDamage;
            public DamageData rockHammerDamage;

            public DamageData ballDamage;
            /// <summary>
            /// ballVelocity has no Range and no initializer, so a new asset starts it at zero.
            /// </summary>
            public float ballVelocity;

            public DamageData trolleyDamage;
            
            /// <summary>
            /// The two hitbox delays are single values. Duration and wait are Vector2 pairs that
            /// default to 2 on both components.
            /// </summary>
            [Range(0, 10)] public float gasDelayToEnableHitBox= 0.5f;
            [Range(0, 10)] public float gasDelayToDisableHitBox = 0.5f;
            [VectorSlider(0, 10)] public Vector2 gasDuration = new Vector2(2, 2);
            [VectorSlider(0, 10)] public Vector2 gasWaitDuration = new Vector2(2, 2);

            [Range(0, 90)] public float pendulumMaxAngle = 50;
            [Range(0, 3)] public float pendulumVelocity = 2;
        }
        [Serializable] private class AnimalSettings
        {
            /// <summary>
            /// These two Vector2 fields have no initializer, so a new asset starts them at (0, 0).
            /// runDistanceRange is exposed as RatRunDistanceRange even though it sits beside the
            /// frog fields.
            /// </summary>
            public Vector2 frogIdleWaitRange ;
            public Vector2 runDistanceRange ;
            [Range(0.01f, 5)] public float frogJumpDistance = 1;
            [Range(0, 2)] public float frogJumpDuration = 1 ;

            public Vector2 ratIdleWaitRange = new Vector2(1,1.5f);
            [Range(0.1f, 10)] public float runSpeed = 2;
            [Tooltip("Rat's raycast distance when he is spawned, to find nearest ground.")]
            public float findGroundRaycastDistance = 5;
            /// <summary>
            /// actionChance uses a 0 to 100 scale, not 0 to 1.
            /// </summary>
            [Range(0,100)] public float actionChance = 50;
            /// <summary>
            /// These three fields, like runSpeed, are reached through properties XVelocityRange,
            /// YVelocityRange and TimeToDisable, which carry no Rat prefix.
            /// </summary>
            public Vector2 xVelocityRange = new Vector2(-4, 4);
            public Vector2 yVelocityRange = new Vector2(1, 3);
            public float timeToDisable = 8;

            [Range(0.1f, 3)] public float DogWaitTime = 1;
            [Range(1, 3)] public float DogFollowStopDistance = 1;
            [VectorSlider(0.5f, 3)] public Vector2 DogThrowBallVelocity = new Vector2(1.5f, 2);
            
            /// <summary>
            /// Header only adds an inspector label and does not change how the fields serialize.
            /// </summary>
            [Header("Idle")]
            [Range(1, 5)] public float DogIdleSitTime = 3;
            [Range(1, 5)] public float DogIdleStandTime = 3;
            [VectorSlider(0.5f, 1)] public Vector2 DogIdleWalkSpeedRange = new Vector2(0.5f, 0.6f);

            [Header("Follow Player")]
            [VectorSlider(0.5f, 2)] public Vector2 DogFollowRunSpeed = new Vector2(1f, 1.1f); 
        }
        [Serializable] private class MiscellaneousSettings
        {
            public float cocoonShakeForce = 5;
            [Range(1, 80)] public float smallBoxMass = 20;
            [Range(1, 80)] public float bigBoxMass = 25;
        }
        #endregion

        /// <summary>
        /// Unity creates an instance for each serialized group when the asset loads, so the
        /// properties below read through these fields directly. Note that the field holding
        /// ObstaclesSettings is named objectsSettings.
        /// </summary>
        [SerializeField] private RopeRingSettings ropeRingSettings;
        [SerializeField] private ObstaclesSettings objectsSettings;
        [SerializeField] private PotDrop potDrop;
        [SerializeField] private AnimalSettings animalSettings;
        [SerializeField] private MiscellaneousSettings miscellaneousSettings;

        #region Properties
        // ROPE RING PROPERTIES
        public float SwingRadiusOffset => ropeRingSettings.swingRadiusOffset;
        public float SwingAngle => ropeRingSettings.swingAngle;
        public float SwingMinDistance => ropeRingSettings.swingMinDistance;

        // OBSTACLE PROPERTIES
        public DamageData SpikesDamageData => objectsSettings.spikesDamageData;
        public DamageData LavaDamageData => objectsSettings.lavaDamageData;

        public float GasDelayToEnableHitBox => objectsSettings.gasDelayToEnableHitBox;
        public float GasDelayToDisableHitBox => objectsSettings.gasDelayToDisableHitBox;
        public Vector2 GasDuration => objectsSettings.gasDuration;
        public Vector2 GasWaitDuration => objectsSettings.gasWaitDuration;
        public DamageData GasDamageData => objectsSettings.gasDamageData;

        public float PendulumMaxAngle => objectsSettings.pendulumMaxAngle;
        public float PendulumVelocity => objectsSettings.pendulumVelocity;

        public DamageData GreatAxeDamage => objectsSettings.greatAxeDamage;
        public DamageData RockHammerDamage => objectsSettings.rockHammerDamage;

        public DamageData BallDamage => objectsSettings.ballDamage;
        public float BallVelocity => objectsSettings.ballVelocity;

        public DamageData TrolleyDamage => objectsSettings.trolleyDamage; 

        // MISCELLANEOUS
        public float CocoonShakeForce => miscellaneousSettings.cocoonShakeForce;
        public float SmallBoxMass => miscellaneousSettings.smallBoxMass; 
        public float BigBoxMass => miscellaneousSettings.bigBoxMass; 

        // DROP
        public DropChanceData PotLightDrop => potDrop.potLightDrop; 
        public DropChanceData PotMediumDrop => potDrop.potMediumDrop; 
        public DropChanceData PotHeavyDrop => potDrop.potHeavyDrop; 

        // ANIMAL
        public float FrogJumpDistance => animalSettings.frogJumpDistance;
        public float FrogJumpDuration => animalSettings.frogJumpDuration;
        public Vector2 FrogIdleWaitRange => animalSettings.frogIdleWaitRange;

        public Vector2 RatIdleWaitRange => animalSettings.ratIdleWaitRange;
        public Vector2 RatRunDistanceRange => animalSettings.runDistanceRange;
        public float FindGroundRaycastDistance => animalSettings.findGroundRaycastDistance;
        public float RatRunSpeed => animalSettings.runSpeed;
        public float RatActionChance => animalSettings.actionChance;
        public Vector2 XVelocityRange => animalSettings.xVelocityRange;
        public Vector2 YVelocityRange => animalSettings.yVelocityRange;
        public float TimeToDisable => animalSettings.timeToDisable;

        /// <summary>
        /// The dog values come from the PascalCase fields at the end of the animal group.
        /// </summary>
        public float DogWaitTime => animalSettings.DogWaitTime;
        public float DogFollowStopDistance => animalSettings.DogFollowStopDistance;
        public Vector2 DogThrowBallVelocity => animalSettings.DogThrowBallVelocity;
        public float DogIdleSitTime => animalSettings.DogIdleSitTime;
        public float DogIdleStandTime => animalSettings.DogIdleStandTime;
        public Vector2 DogIdleWalkSpeedRange => animalSettings.DogIdleWalkSpeedRange;
        public Vector2 DogFollowRunSpeed => animalSettings.DogFollowRunSpeed;
        #endregion
    }
}
