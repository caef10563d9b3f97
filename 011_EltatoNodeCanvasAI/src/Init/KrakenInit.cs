using Eltato.AI;
using Eltato.BattleSystem;

using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    /// <summary>
    /// Start-up for the Kraken: reads its tuning from the Eltato area settings and writes it into
    /// the behaviour graph variables.
    /// </summary>
    public class KrakenInit : InitEnemy
    {
        /// <summary>
        /// Returns the same settings object it used, so the shared enemy setup sees the values
        /// these variables were filled from.
        /// </summary>
        protected override EnemyData Init()
        {
            KrakenSettings settings = GameSettings.Areas.Eltato.Kraken;
            SetupVariables(settings);
            return settings;
        }

        protected void SetupVariables(KrakenSettings settings)
        {
            WaitTimeBeforeJumpRange.value = settings.WaitTimeBeforeJumpRange;
            IdleJumpVelocityXRange.value = settings.IdleJumpVelocityXRange;
            IdleJumpVelocityYRange.value = settings.IdleJumpVelocityYRange;
            // The hit boxes use += so the damage setup is added to whatever the hit box already
            // holds rather than replacing it.
            ClawHitBox.value += settings.ClawDamageData.Setup(agent.transform);
            BeamHitBox.value += settings.BeamDamageData.Setup(agent.transform);
            FollowJumpCooldownRange.value = settings.FollowJumpCooldownRange;
            ClawCooldownRange.value = settings.ClawCooldownRange;
            BeamCooldownRange.value = settings.BeamCooldownRange;
            ClawMaxDistance.value = settings.ClawMaxDistance;
            InitBeamAngle.value = settings.InitBeamAngle;
            BeamRotationSpeed.value = settings.BeamRotationSpeed;
            ExplosionRadius.value = settings.ExplosionRadius;
            ExplosionSpawnTime.value = settings.ExplosionSpawnTime;
            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
