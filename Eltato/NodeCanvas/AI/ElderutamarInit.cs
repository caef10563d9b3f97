/*
 * Prepares the Elderutamar behaviour tree by turning its settings into blackboard values. Init
 * picks the Eltato area entry, and SetupVariables writes timings, speeds and orb values one to
 * one. It also derives a few values: a weighted attack list, a negated rotation, a snap scale and
 * the hands' start positions. Damage is built once per attack type and attached to the hit boxes
 * of both hands. The method finishes by ending the action with success, so every value is in place
 * before that result is reported.
 */
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;
using UnityEngine;
using Eltato.Effects;

namespace Eltato.NodeCanvas.AI
{
    /// <summary>
    /// Elderutamar setup for the Eltato area: two hands with their own trails and damage, plus
    /// five attacks.
    /// </summary>
    public class ElderutamarInit : InitEnemy
    {
        public BBParameter<float> idleTime;
        public BBParameter<float> deathWaitTime;
        public BBParameter<List<float>> attackChance;
        public BBParameter<float> slapMoveSpeed;
        public BBParameter<float> slapPreparationTime;
        public BBParameter<float> slapAttackSpeed;
        public BBParameter<float> punchUpSpeed;
        public BBParameter<float> punchPreparation;
        public BBParameter<float> punchDownSpeed;
        public BBParameter<float> punchMoveSpeed;
        public BBParameter<float> shockWaveSpeed;
        public BBParameter<float> shockSpawnFrequency;
        public BBParameter<float> punchDelayOnGround;
        public BBParameter<float> deathBeamPreparation;
        public BBParameter<float> deathBeamSpeed;
        public BBParameter<float> deathBeamRotation;
        public BBParameter<float> deathBeamDelayAfterAttack;
        public BBParameter<float> lightningMoveSpeed;
        public BBParameter<float> lightningPreparation;
        public BBParameter<float> lightningAttackSpeed;
        public BBParameter<float> lightningStopDelay;
        public BBParameter<float> handRotationSpeed;
        public BBParameter<float> handRotationDegrees;
        public BBParameter<float> negativeHandRotationDegrees;
        public BBParameter<Vector3> snapScale;
        public BBParameter<float> snapDuration;
        public BBParameter<Vector2> orbManaPercentAmount;
        public BBParameter<float> spawnOrbsTime;
        public BBParameter<float> orbSpeed;
        public BBParameter<float> orbRotationSpeed;
        public BBParameter<float> orbDisappearDistance;
        public BBParameter<DamageData> shockWaveDamage;
        public BBParameter<TrailGenerator> leftHandTrail;
        public BBParameter<TrailGenerator> rightHandTrail;
        public BBParameter<Vector3> leftHandStartPosition;
        public BBParameter<Transform> leftHand;
        public BBParameter<Vector3> rightHandStartPosition;
        public BBParameter<Transform> rightHand;
        public BBParameter<HitBox> deathBeamHitBox;
        public BBParameter<HitBox> lightningBoltHitBox;
        public BBParameter<HitBox> rightDefaultHandDamage;
        public BBParameter<HitBox> rightSlapDamage;
        public BBParameter<HitBox> rightPunchDamage;
        public BBParameter<HitBox> leftDefaultHandDamage;
        public BBParameter<HitBox> leftSlapDamage;
        public BBParameter<HitBox> leftPunchDamage;

        protected override EnemyData Init()
        {
            ElderutamarSettings settings = GameSettings.Areas.Eltato.Elderutamar;
            SetupVariables(settings);

            return settings;
        }

        protected void SetupVariables(ElderutamarSettings settings)
        {
            // Both hand trails are initialised from one TrailData, so the two hands draw identical
            // trails.
            leftHandTrail.value.Init(settings.TrailData);
            rightHandTrail.value.Init(settings.TrailData);
            idleTime.value = settings.IdleTime;
            deathWaitTime.value = settings.DeathWaitTime;

            // Start positions are the hands' world positions at the moment this runs; moving the
            // hands before this call changes the recorded start points.
            leftHandStartPosition.value = leftHand.value.position;
            rightHandStartPosition.value = rightHand.value.position;
            // Chances are stored by index: 0 slap, 1 punch, 2 death beam, 3 lightning bolt, 4
            // snap. A reader of the list sees only positions, so changing this order changes which
            // chance belongs to which attack.
            attackChance.value = new List<float>
            {
                settings.SlapChance,
                settings.PunchChance,
                settings.DeathBeamChance,
                settings.LightningBoltChance,
                settings.SnapChance
            };
            slapMoveSpeed.value = settings.SlapMoveSpeed;
            slapPreparationTime.value = settings.SlapPreparationTime;
            slapAttackSpeed.value = settings.SlapAttackSpeed;
            punchUpSpeed.value = settings.PunchUpSpeed;
            punchPreparation.value = settings.PunchPreparation;
            punchDownSpeed.value = settings.PunchDownSpeed;
            punchMoveSpeed.value = settings.PunchMoveSpeed;
            shockWaveSpeed.value = settings.ShockWaveSpeed;
            shockSpawnFrequency.value = settings.ShockSpawnFrequency;
            punchDelayOnGround.value = settings.PunchDelayOnGround;
            deathBeamPreparation.value = settings.DeathBeamPreparation;
            deathBeamSpeed.value = settings.DeathBeamSpeed;
            deathBeamRotation.value = settings.DeathBeamRotation;
            deathBeamDelayAfterAttack.value = settings.DeathBeamDelayAfterAttack;
            lightningMoveSpeed.value = settings.LightningMoveSpeed;
            lightningPreparation.value = settings.LightningPreparation;
            lightningAttackSpeed.value = settings.LightningAttackSpeed;
            lightningStopDelay.value = settings.LightningStopDelay;
            
            handRotationSpeed.value = settings.HandRotationSpeed;
            handRotationDegrees.value = settings.HandRotationDegrees;
            // Holds the same angle with its sign flipped: a HandRotationDegrees of 30 stores 30 in
            // the line above and -30 here.
            negativeHandRotationDegrees.value = -settings.HandRotationDegrees;
            // The snap radius scales X and Y while Z stays at 1, so a SnapRadius of 2.5 gives
            // (2.5, 2.5, 1).
            snapScale.value = new Vector3(settings.SnapRadius,settings.SnapRadius,1f);
            snapDuration.value = settings.SnapDuration;
            orbManaPercentAmount.value = settings.OrbManaPercentAmount;
            spawnOrbsTime.value = settings.SpawnOrbsTime;
            orbSpeed.value = settings.OrbSpeed;
            orbRotationSpeed.value = settings.OrbRotationSpeed;
            orbDisappearDistance.value = settings.OrbDisappearDistance;
            
            // The transform is read once here and passed to every Setup call below.
            var agentTransform = agent.transform;
            shockWaveDamage.value = settings.ShockWaveDamage.Setup(agentTransform);

            // Hand damage is built once per attack type and then added to the matching hit box on
            // each hand, so both hands get damage from the same settings entry for slap, punch and
            // default contact.
            DamageData defaultHandDamage = settings.DefaultHandDamage.Setup(agentTransform);
            DamageData slapDamage = settings.SlapDamage.Setup(agentTransform);
            DamageData punchDamage = settings.PunchDamage.Setup(agentTransform);
            // Each += runs HitBox's + operator with the hit box the blackboard currently holds and
            // writes the result back to the blackboard.
            deathBeamHitBox.value += settings.DeathBeamDamage.Setup(agentTransform);
            lightningBoltHitBox.value += settings.LightningBoltDamage.Setup(agentTransform);
            
            rightDefaultHandDamage.value += defaultHandDamage;
            rightSlapDamage.value += slapDamage;
            rightPunchDamage.value += punchDamage;
            leftDefaultHandDamage.value += defaultHandDamage;
            leftSlapDamage.value += slapDamage;
            leftPunchDamage.value += punchDamage;
            
            // Reached only after every write above. An exception earlier in the method, such as an
            // unset hand or trail parameter, leaves the action without this success result.
            EndAction(true);
        }
    }
}
