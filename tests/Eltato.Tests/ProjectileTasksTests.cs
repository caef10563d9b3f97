/*
 * Exercises the projectile graph tasks by calling each task's Execute directly and then reading
 * the projectile's Rigidbody2D velocity or its active state. The projectile is passed either in a
 * task field or as the agent argument. Hits are simulated by handing a projectile or hit-box
 * collider and an enemy collider to EngineLoop.DeliverTrigger. Timed behaviour is driven by
 * EngineLoop.Run.
 */
using Eltato.AI;
using Eltato.BattleSystem;
using Eltato.NodeCanvas.Projectiles;
using Eltato.Projectiles;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The projectile graph tasks (Eltato.NodeCanvas.Projectiles): shots, setups and hit-box damage.
    /// </summary>
    public class ProjectileTasksTests : EngineTest
    {
        /// <summary>
        /// Both components of Value get the same number, so the expected health loss is that
        /// number: Data(3) takes a 10-health enemy to 7.
        /// </summary>
        private static DamageData Data(int value) => new DamageData { Value = new Vector2Int(value, value) };

        /// <summary>
        /// Builds a bare projectile. The trigger collider lets DeliverTrigger report hits, and Set
        /// fills the component's "rigidbody2d" field with the body added beside it.
        /// </summary>
        private static T MakeProjectile<T>() where T : Projectile
        {
            var go = new GameObject("Projectile");
            var body = go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            return go.AddComponent<T>().Set("rigidbody2d", body);
        }

        /// <summary>
        /// Health is set through Setup first. The returned collider is the one passed as the struck
        /// body to DeliverTrigger.
        /// </summary>
        private static (Enemy enemy, Collider2D collider) MakeEnemy(int health)
        {
            var enemy = new GameObject("Enemy").AddComponent<Enemy>();
            enemy.Setup(health);
            return (enemy, enemy.gameObject.AddComponent<BoxCollider2D>());
        }

        [Fact]
        public void ShotsFlyBySpeedAngleOrVectorAndCarryTheirDamage()
        {
            var bySpeed = MakeProjectile<Projectile>();
            // Rotating 90° about z points the projectile's local right along world up, so a speed
            // of 5 is expected to show up as a y velocity of 5.
            bySpeed.transform.rotation = Quaternion.Euler(0, 0, 90);
            new ShootProjectile { projectile = bySpeed, damage = Data(3), velocity = 5f }.Execute(null, null);
            Assert.Equal(5f, bySpeed.Rigidbody.velocity.y, 3);

            var byAngle = MakeProjectile<Projectile>();
            // An angle of 180° with speed 2 gives a velocity of (-2, 0).
            new ShootProjectileAngle { projectile = byAngle, damage = Data(3), velocity = 2f, angle = 180f }.Execute(null, null);
            Assert.Equal(-2f, byAngle.Rigidbody.velocity.x, 3);

            var byVector = MakeProjectile<Projectile>();
            // This task takes the projectile from the agent argument instead of a field.
            new ShootProjectileVector2 { velocity = new Vector2(3, 4), damage = Data(3) }.Execute(byVector, null);
            Assert.Equal(new Vector2(3, 4), byVector.Rigidbody.velocity);

            var (enemy, body) = MakeEnemy(10);
            // One hit takes 10 health to 7 and deactivates the projectile.
            EngineLoop.DeliverTrigger(byVector.GetComponent<Collider2D>(), body);
            Assert.Equal(7, enemy.CurrentHealth);
            Assert.False(byVector.gameObject.activeSelf);
        }

        [Fact]
        public void RangeShotTurnsTheProjectileWithinHalfTheOpening()
        {
            // A fixed seed keeps the ten random turns the same on every run.
            Random.InitState(5);
            for (int i = 0; i < 10; i++)
            {
                var projectile = MakeProjectile<Projectile>();
                new ShootRangeDirection { projectile = projectile, damage = Data(1), openingAngle = 60f, velocity = 1f }.Execute(projectile.transform, null);
                // An opening of 60° allows at most 30° to either side of the unrotated right
                // direction. Vector2.Angle is unsigned, so both sides share this bound, and the
                // extra 0.01 covers float error.
                Assert.InRange(Vector2.Angle(Vector2.right, projectile.Rigidbody.velocity), 0f, 30.01f);
            }
        }

        [Fact]
        public void ForceImpactStopsTheProjectileAndPoolsIt()
        {
            var projectile = MakeProjectile<Projectile>();
            projectile.Rigidbody.velocity = Vector2.one;

            new ForceImpact { projectile = projectile }.Execute(null, null);

            Assert.Equal(Vector2.zero, projectile.Rigidbody.velocity);
            Assert.False(projectile.gameObject.activeSelf);
        }

        [Fact]
        public void SetupsGiveFollowingNoTimeLimitForZeroAndLifetimeItsDuration()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(0, 10);
            var following = MakeProjectile<FollowingProjectile>();
            // A duration of 0 is the case meant to leave the follower without a time limit.
            new SetupFollowingProjectile { followTarget = following, target = target, damage = Data(1), speed = 2f, duration = 0f }.Execute(null, null);
            var timed = MakeProjectile<LifetimeProjectile>();
            new SetupLifetimeProjectile { projectile = timed, damage = Data(1), duration = 0.5f }.Execute(null, null);

            // 0.4 s is still under the 0.5 s lifetime, so the timed projectile must be alive here.
            EngineLoop.Run(0.4f);
            Assert.True(timed.gameObject.activeSelf);
            // Moving the target now checks that the follower re-aims. Toward the first target it
            // would fly at (0, 2); toward the new one at speed 2 it flies at (2, 0).
            target.position = new Vector3(10, 0);
            EngineLoop.Run(0.2f);

            Assert.Equal(new Vector2(2, 0), following.Rigidbody.velocity);
            // 0.6 s in total has passed the 0.5 s lifetime.
            Assert.False(timed.gameObject.activeSelf);
        }

        [Fact]
        public void SetHitBoxDamageReplacesWhatTheHitBoxDeals()
        {
            var hitBox = new GameObject("HitBox").AddComponent<HitBox>();
            var collider = hitBox.gameObject.AddComponent<BoxCollider2D>();
            // Starting at 9 shows whether the new damage replaces or adds. Replacing gives 10 - 2
            // = 8; adding would give 10 - 11.
            hitBox.SetDamage(Data(9));
            var (enemy, body) = MakeEnemy(10);

            new SetHitBoxDamage { hitBox = hitBox, damage = Data(2) }.Execute(null, null);
            EngineLoop.DeliverTrigger(collider, body);

            Assert.Equal(8, enemy.CurrentHealth);
        }
    }
}
