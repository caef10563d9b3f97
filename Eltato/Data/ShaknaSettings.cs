/*
 * Shakna boss tuning data, grouped in the inspector by attack: body slam, frontal lightning,
 * lightning, lightning ball, electric slam, charge and rock throw. None of the fields has a
 * slider, so the inspector accepts any value, including zero and negatives. A Header labels the
 * field it sits on and every field after it until the next Header, so all fields after the rock
 * throw header appear under that heading.
 */
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data {
    public partial class ShaknaSettings : EnemyData {
        public DamageData BodySlamDamage;
        public float BadyFallTimer = 1f;

        [Header ("Lightning Frontal Attack")]
        public float LightningFrontalDuration = 1f;
        public float LightningFrontalBetweenAttacks = .1f;
        public int LightningFrontalNumber = 3;
        public float LightningFrontalMargin = .2f;

        [Header ("Lightning Attack")]
        public float LightningDuration = 1f;
        public float LightningBetweenAttacks = .1f;
        public int LightningNumber = 10;
        public float LightningMargin = .2f;

        [Header ("Lightning Ball")]

        public float LightningBallWait = 1f;
        public float BallSpeed = 5f;
        public float BallSpawnFrequency = .15f;
        public float BallLifetime = 3f;

        [Header ("Eletric Slam")]
        public DamageData ElectricSlamDamage;

        /// <summary>
        /// The max jump range and min jump height both default to 10; MaxJumpHeight further down
        /// defaults to 20.
        /// </summary>
        public float MaxJumpRange = 10f;
        public float MinJumpHeight = 10f;
        public float JumpSlamAnimationDuration = 1f;

        [Header ("Charge Attack")]
        public DamageData ChargeDamage;

        public float ChargeWait = 2f;
        public float ChargeSpeed = 20f;

        [Header ("RockThrow Attack")]
        public DamageData RockThrowDamage;
        public float RockThrowWaitTime = 1f;
        public float JumpWaitTime = 2f;
        public float MaxJumpHeight = 20f;
        public float JumpDuration = 1f;
        public float SmashDuration = 2f;
        public float RockSpawnTime = .05f;
        public float RockMinSpeed = 5f;
        public float RockMaxSpeed = 20f;
        public float RocksumpWaitTime = 1f;

        public float MaxSumpRange = 10f;
        public float MinXOffset = 10f;
        public float BallSumpWaitTime = 5f;
        public float SumpDuration = 5;
        public float SmashSumpDuration = 2f;

        public float BallSpawnTime = 0.05f;

        public float MinXVelocity = 5;
        public float MaxXVelocity = 20;
    }
}
