/*
 * Prepares Shakna's behaviour tree from its Cave settings. SetupVariables first applies values
 * straight to components: rigidbody gravity scale, trail generator and second-stage color lerp. It
 * then reads the animator's speed multiplier and derives its negation, orders four attack chances
 * into a list, and widens several floats into vectors. Damage is built for web spit, shock waves
 * and the paw attack, and the settings are returned as EnemyData.
 */
using System.Collections.Generic;
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class ShaknaInit : InitEnemy
    {
        public BBParameter<float> idleTime;
        public BBParameter<float> healthPercentageSecondStage;
        public BBParameter<float> gravity;
        public BBParameter<List<float>> attackChances;
        public BBParameter<float> walkSpeed;
        public BBParameter<float> retreatTime;
        public BBParameter<float> pawDistancToAttack;
        public BBParameter<Vector2> diagonalJumpDistance;
        public BBParameter<float> diagonalJumpXSpeed;
        public BBParameter<Vector2> averageDistance;
        public BBParameter<Vector2> webSpitSpeedYLimit;
        public BBParameter<float> webSpitSpeedX;
        public BBParameter<int> sheevaJumpsStageA;
        public BBParameter<int> sheevaJumpsStageB;
        public BBParameter<float> sheevaJumpDuration;
        public BBParameter<AnimationCurve> sheevaJumpCurve;
        public BBParameter<Vector2> sheevaTimeRangeAfterJump;
        public BBParameter<Vector2> sheevaTimeRangeBeforeFall;
        public BBParameter<float> sheevaFallDuration;
        public BBParameter<AnimationCurve> sheevaFallCurve;
        public BBParameter<float> shockWaveSpeed;
        public BBParameter<float> shockWaveFrequency;
        public BBParameter<DamageData> webSpitDamage;
        public BBParameter<DamageData> shockWaveDamage;
        public BBParameter<Vector2> explosionAreaSize;
        public BBParameter<float> spawnExplosionTimer;
        public BBParameter<float> deathDuration;
        public BBParameter<Rigidbody2D> rigidbody2d;
        public BBParameter<TrailGenerator> trailGenerator;
        public BBParameter<ColorLerp> colorLerp;
        public BBParameter<float> speedMultiplier;
        public BBParameter<Animator> animator;
        public BBParameter<float> reverseSpeedMultiplier;
        public BBParameter<HitBox> pawAttackHitBox;

        protected override EnemyData Init()
        {
            ShaknaSettings settings = GameSettings.Areas.Cave.Shakna;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(ShaknaSettings settings)
        {
            // Gravity is applied to the Rigidbody2D directly and also stored in the gravity
            // parameter below, so the physics body and the tree hold the same value.
            rigidbody2d.value.gravityScale = settings.Gravity;
            trailGenerator.value.Init(settings.TrailData);
            // The color lerp component receives the second-stage color and the lerp duration from
            // settings.
            colorLerp.value.Setup(settings.SecondStageColorLerp, settings.ColorLerpDuration);
            idleTime.value = settings.IdleTime;
            // Stored as given in settings; its scale is not converted here.
            healthPercentageSecondStage.value = settings.HealthPercentageSecondStage;
            gravity.value = settings.Gravity;
            // The multiplier is the animator's current "SpeedMultiplier" float, and the reverse is
            // its negation, so 1.2 gives 1.2 and -1.2.
            speedMultiplier.value = animator.value.GetFloat("SpeedMultiplier");
            reverseSpeedMultiplier.value = speedMultiplier.value * -1f;
            // Index order is 0 paw attack, 1 diagonal jump, 2 web spit, 3 sheeva. Reordering the
            // list changes which chance pairs with which attack.
            attackChances.value = new List<float>
            {
                settings.PawAttackChance,
                settings.DiagonalJumpChance,
                settings.WebSpitChance,
                settings.SheevaChance
            };
            walkSpeed.value = settings.WalkSpeed;
            retreatTime.value = settings.RetreatTime;
            pawDistancToAttack.value = settings.PawDistanceToAttack;
            // Only X holds the distance, so a DiagonalJumpDistance of 6 becomes (6, 0).
            diagonalJumpDistance.value = new Vector2(settings.DiagonalJumpDistance,0f);
            diagonalJumpXSpeed.value = settings.DiagonalJumpXSpeed;
            // Both components take WebMinDistance, so a value of 3 becomes (3, 3).
            averageDistance.value = new Vector2(settings.WebMinDistance,settings.WebMinDistance);
            webSpitSpeedYLimit.value = settings.WebSpitSpeedYLimit;
            webSpitSpeedX.value = settings.WebSpitSpeedX;
            sheevaJumpsStageA.value = settings.SheevaJumpsStageA;
            sheevaJumpsStageB.value = settings.SheevaJumpsStageB;
            sheevaJumpDuration.value = settings.SheevaJumpDuration;
            sheevaJumpCurve.value = settings.SheevaJumpCurve;
            sheevaTimeRangeAfterJump.value = settings.SheevaTimeRangeAfterJump;
            sheevaTimeRangeBeforeFall.value = settings.SheevaTimeRangeBeforeFall;
            sheevaFallDuration.value = settings.SheevaFallDuration;
            sheevaFallCurve.value = settings.SheevaFallCurve;
            shockWaveSpeed.value = settings.ShockWaveSpeed;
            shockWaveFrequency.value = settings.ShockWaveFrequency;

            // Web spit and shock wave damage are stored as the values Setup returns for this
            // agent. Paw damage is added to the paw hit box through HitBox's + operator.
            var agentTransform = agent.transform;
            webSpitDamage.value = settings.WebSpitDamage.Setup(agentTransform);
            shockWaveDamage.value = settings.ShockWaveDamage.Setup(agentTransform);
            pawAttackHitBox.value += settings.PawAttackDamage.Setup(agentTransform);

            explosionAreaSize.value = settings.ExplosionAreaSize;
            spawnExplosionTimer.value = settings.SpawnExplosionTimer;
            deathDuration.value = settings.DeathDuration;
        }
    }
}
