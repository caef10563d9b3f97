/*
 * Prepares the golem boss from the Forest area of GameSettings, filling a large blackboard with
 * two stages of tuning. SetupVariables first initialises the colour lerp and the trail effects. It
 * then packs each stage's attack chances into lists and splits the shared arms list into stage A
 * and stage B subsets. After copying the remaining timings and speeds, it binds every damage
 * source to the golem's transform. Each stage has its own parameters, and A and B are filled from
 * matching settings fields.
 */
using System.Collections.Generic;
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public class GolemInit : InitEnemy
    {
        public BBParameter<float> healthPercentageSecondStage;
        public BBParameter<float> skipBeamChanceStageA;
        public BBParameter<float> skipBeamChanceStageB;
        public BBParameter<List<float>> attackChancesStageA;
        public BBParameter<List<float>> attackChancesStageB;
        public BBParameter<List<Transform>> armsStageA;
        public BBParameter<List<Transform>> armsStageB;
        public BBParameter<float> idleTimeStageA;
        public BBParameter<float> idleTimeStageB;
        public BBParameter<float> moveSpeedStageA;
        public BBParameter<float> moveSpeedStageB;
        public BBParameter<float> stonesAngleReference;
        public BBParameter<float> stonesLapDuration;
        public BBParameter<float> stonesRadiusDistance;
        public BBParameter<float> stonesScreamingTime;
        public BBParameter<float> punchDelayToAttack;
        public BBParameter<float> punchBackwardDistance;
        public BBParameter<float> punchBackwardSpeed;
        public BBParameter<float> punchDelayAfterAttack;
        public BBParameter<float> punchDelayBeforeAttack;
        public BBParameter<float> punchForwardSpeed;
        public BBParameter<float> punchDelayToMove;
        public BBParameter<int> fireballCount;
        public BBParameter<float> flamethrowerOpeningAngle;
        public BBParameter<float> fireballSpawnFrequency;
        public BBParameter<float> fireballSpeed;
        public BBParameter<float> stakesHorizontalSpeed;
        public BBParameter<float> stakesDistanceToAttack;
        public BBParameter<float> stakesAscentSpeed;
        public BBParameter<float> stakesDescentSpeed;
        public BBParameter<float> stakesCooldown;
        public BBParameter<float> stakesDuration;
        public BBParameter<float> mouthBeamDescentSpeed;
        public BBParameter<float> mouthBeamDelayBeforeAttack;
        public BBParameter<float> mouthBeamDuration;
        public BBParameter<float> mouthBeamDelayAfterAttack;
        public BBParameter<float> deathGravity;
        public BBParameter<Vector2> deathExplosionArea;
        public BBParameter<float> deathFrequencyExplosion;
        public BBParameter<float> deathDuration;
        public BBParameter<DamageData> stonesDamage;
        public BBParameter<DamageData> punchDamage;
        public BBParameter<DamageData> flamesDamage;
        public BBParameter<DamageData> stakeDamage;
        public BBParameter<ColorLerp> colorLerp;
        public BBParameter<TrailGenerator> trailGenerator;
        public BBParameter<List<Transform>> arms;
        public BBParameter<HitBox> mouthBeam;

        protected override EnemyData Init()
        {
            GolemSettings settings = GameSettings.Areas.Forest.Golem;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(GolemSettings settings)
        {
            // The colour lerp is set up in place with the second-stage colour settings and a
            // frequency, so the blackboard must already hold a ColorLerp.
            colorLerp.value.Setup(settings.SecondStageColorLerp, settings.ColorLerpFrequency);
            // The golem's own trail uses the same trail data that the loop below gives to every
            // arm.
            trailGenerator.value.Init(settings.TrailData);
            healthPercentageSecondStage.value = settings.HealthPercentageSecondStage;
            skipBeamChanceStageA.value = settings.SkipBeamChanceStageA;
            skipBeamChanceStageB.value = settings.SkipBeamChanceStageB;
            // Attack chances are stored by position only: index 0 is punch, 1 flamethrower, 2
            // stake and 3 mouth beam. Any reader of this list depends on that order, so an added
            // attack needs the same slot in both stages.
            attackChancesStageA.value = new List<float>()
            {
                settings.PunchChanceStageA,
                settings.FlamethrowerChanceStageA,
                settings.StakeChanceStageA,
                settings.MouthBeamChanceStageA
            };
            // Stage B uses the same four-slot order as stage A.
            attackChancesStageB.value = new List<float>()
            {
                settings.PunchChanceStageB,
                settings.FlamethrowerChanceStageB,
                settings.StakeChanceStageB,
                settings.MouthBeamChanceStageB
            };
            // Both lists are rebuilt from scratch on every initialisation, replacing whatever the
            // blackboard held before.
            armsStageA.value = new List<Transform>();
            armsStageB.value = new List<Transform>();
            // Each arm is visited once. Stage A takes the first StonesCountStageA arms and stage B
            // the first StonesCountStageB. For example, with 6 arms, a count of 3 for A and 5 for
            // B, stage A gets arms 0 to 2 and stage B gets arms 0 to 4. A count larger than the
            // arm list simply yields all arms, and arms beyond both counts still have their trail
            // set up.
            for (int i = 0; i < arms.value.Count; i++)
            {
                if (i < settings.StonesCountStageA)
                    armsStageA.value.Add(arms.value[i]);
                if (i < settings.StonesCountStageB)
                    armsStageB.value.Add(arms.value[i]);
                // Each arm must carry a TrailGenerator component. Without one, GetComponent
                // returns null and the Init call throws.
                arms.value[i].GetComponent<Effects.TrailGenerator>().Init(settings.TrailData);
            }
            idleTimeStageA.value = settings.IdleTimeStageA;
            idleTimeStageB.value = settings.IdleTimeStageB;
            moveSpeedStageA.value = settings.MoveSpeedStageA;
            moveSpeedStageB.value = settings.MoveSpeedStageB;
            stonesAngleReference.value = settings.StonesAngleReference;
            stonesLapDuration.value = settings.StonesLapDuration;
            stonesRadiusDistance.value = settings.StonesRadiusDistance;
            stonesScreamingTime.value = settings.StonesScreamingTime;
            punchDelayToAttack.value = settings.PunchDelayToAttack;
            punchBackwardDistance.value = settings.PunchBackwardDistance;
            punchBackwardSpeed.value = settings.PunchBackwardSpeed;
            punchDelayAfterAttack.value = settings.PunchDelayAfterAttack;
            punchDelayBeforeAttack.value = settings.PunchDelayBeforeAttack;
            punchForwardSpeed.value = settings.PunchForwardSpeed;
            punchDelayToMove.value = settings.PunchDelayToMove;
            fireballCount.value = settings.FireballCount;
            flamethrowerOpeningAngle.value = settings.FlamethrowerOpeningAngle;
            fireballSpawnFrequency.value = settings.FireballSpawnFrequency;
            fireballSpeed.value = settings.FireballSpeed;
            stakesHorizontalSpeed.value = settings.StakesHorizontalSpeed;
            stakesDistanceToAttack.value = settings.StakesDistanceToAttack;
            stakesAscentSpeed.value = settings.StakesAscentSpeed;
            stakesDescentSpeed.value = settings.StakesDescentSpeed;
            stakesCooldown.value = settings.StakesCooldown;
            stakesDuration.value = settings.StakesDuration;
            mouthBeamDescentSpeed.value = settings.MouthBeamDescentSpeed;
            mouthBeamDelayBeforeAttack.value = settings.MouthBeamDelayBeforeAttack;
            mouthBeamDuration.value = settings.MouthBeamDuration;
            mouthBeamDelayAfterAttack.value = settings.MouthBeamDelayAfterAttack;
            deathGravity.value = settings.DeathGravity;
            deathExplosionArea.value = settings.DeathExplosionArea;
            deathFrequencyExplosion.value = settings.DeathFrequencyExplosion;
            deathDuration.value = settings.DeathDuration;
            // The agent's transform is read once and shared by every damage setup below.
            Transform agentTransform = agent.transform;
            stonesDamage.value = settings.StonesDamage.Setup(agentTransform);
            punchDamage.value = settings.PunchDamage.Setup(agentTransform);
            flamesDamage.value = settings.FlamesDamage.Setup(agentTransform);
            stakeDamage.value = settings.StakeDamage.Setup(agentTransform);
            // The mouth beam hit box is not replaced. Its damage is combined in through HitBox's +
            // operator and the result is stored back.
            mouthBeam.value += settings.MouthBeamDamage.Setup(agentTransform);
        }
    }
}
