/*
 * Runs the boss special NodeCanvas tasks outside their graphs: Execute is called frame after frame
 * while the engine loop steps, then each test checks what the task spawns or writes back. Spawned
 * objects are found by scene search, so prefabs stay inactive and only active copies are counted.
 * Fixed random seeds make the Danu and Eloria picks repeatable.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.BattleSystem;
using Eltato.Effects;
using Eltato.NodeCanvas.AI;
using Eltato.NodeCanvas.Instantiate;
using Eltato.NodeCanvas.Specials;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The boss specials, run frame by frame as their graphs run them.
    /// </summary>
    public class BossSpecialsTests : EngineTest
    {
        /// <summary>An inactive prefab object, so only the spawned copies are active in the scene.</summary>
        private static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// FindObjectsOfType returns only active components, which is why the inactive prefabs
        /// never show up in these counts.
        /// </summary>
        private static T[] Spawned<T>() where T : Component => Object.FindObjectsOfType<T>();

        /// <summary>
        /// Sorting the x positions keeps the assertions independent of spawn order.
        /// </summary>
        private static float[] SpawnedX<T>() where T : Component
            => Spawned<T>().Select(c => c.transform.position.x).OrderBy(x => x).ToArray();

        /// <summary>Steps frames, running the task each frame, until it ends or the time is up.</summary>
        private static Status RunFrames(ActionTask task, Component agent, float seconds)
        {
            // The first Execute happens before any step, so a task that ends at once returns
            // without the loop running. Each later frame is one 0.02 s step followed by one
            // Execute.
            var status = task.Execute(agent, null);
            // The loop stops at the first status other than Running, so the status returned is the
            // one the task ended with. It is Running only if the time ran out first.
            for (float t = 0; t < seconds && status == Status.Running; t += 0.02f)
            {
                EngineLoop.Step(0.02f);
                status = task.Execute(agent, null);
            }
            return status;
        }

        [Fact]
        public void FrostGhostSpikesRiseAtTheCentreAndWhereTheSpellsMarkedGround()
        {
            var prefab = Prefab("Spike");
            var spike = prefab.AddComponent<HitBox>();
            prefab.AddComponent<LifetimeEvent>();
            var centre = new GameObject("Centre").transform;
            var task = new LordFrostGhostSpikes
            {
                spikesAmount = 5, timeBetweenCasts = 0.5f, spikePrefab = spike, iceSpikeLifetime = 10f,
                iceDamageData = new DamageData(), centerSpawnTransform = centre,
                leftSpawnPositions = new List<Vector3> { new Vector3(-2, 0), new Vector3(-4, 0) },
                leftSpikesChecker = new List<bool> { true, true },
                rightSpawnPositions = new List<Vector3> { new Vector3(2, 0), Vector3.zero },
                rightSpikesChecker = new List<bool> { true, false },
            };

            // The very first Execute raises only the centre spike, at the centre transform's x of
            // 0.
            task.Execute(null, null);
            Assert.Equal(new[] { 0f }, SpawnedX<HitBox>());

            // The side spikes follow within 2 s. Only four spikes appear although spikesAmount is
            // 5: the right list's origin entry has a false checker, so the single 0 in the result
            // is the centre spike.
            Assert.Equal(Status.Success, RunFrames(task, null, 2f));
            Assert.Equal(new[] { -4f, -2f, 0f, 2f }, SpawnedX<HitBox>());
        }

        [Fact]
        public void SpiderJumpCheckFailsWithNoSurfaceAndLeavesThePositionAlone()
        {
            var spider = new GameObject("Spider").AddComponent<BoxCollider2D>();
            // The scene holds only the spider's own collider, so within 5 units there is nothing
            // for the check to land on.
            var check = new SpiderCheckJump { collider = spider, distance = 5f, returnedPosition = new Vector2(7, 7) };

            Assert.False(check.Check(spider.transform, null));
            // The failed check leaves returnedPosition at the (7,7) it was given.
            Assert.Equal(new Vector2(7, 7), check.returnedPosition.value);
        }

        [Fact]
        public void SpiderJumpsToTheCeilingAndSpinsOntoIt()
        {
            var spider = new GameObject("Spider");
            var body = spider.AddComponent<Rigidbody2D>();
            var animator = spider.AddComponent<Animator>();
            var task = new SpiderJump
            {
                animator = animator, rb = body, bodyCollider = spider.AddComponent<BoxCollider2D>(),
                jumpAnimation = "Jump", jumpPosition = new Vector2(0, 5.5f), spinTimePercent = 1f,
            };

            // Execute launches the spider at once: the upward velocity, the Jump state and the
            // executingJump flag are all set before any frame steps.
            task.Execute(spider.transform, null);
            Assert.Equal(9.40f, body.velocity.y, 2);
            Assert.Equal("Jump", animator.CurrentState);
            Assert.True(task.executingJump.value);

            // Over the following frames the jump ends on the ceiling. Gravity scale flips to -1 so
            // the spider stays up there, and executingJump clears.
            Assert.Equal(Status.Success, RunFrames(task, spider.transform, 2f));
            Assert.True(task.isOnCeiling.value);
            Assert.False(task.executingJump.value);
            Assert.Equal(-1f, body.gravityScale);
            Assert.Equal(1f, spider.transform.position.y, 3);
        }

        [Fact]
        public void GiantKnightExplosionsSendTheirRaysAndEndWithNoGroundToHit()
        {
            var prefab = Prefab("Explosion");
            var task = new GiantKnightSpawnExplosions
            {
                amount = 3, timeBetweenSpawns = 0.1f, prefab = prefab.AddComponent<HitBox>(),
                raycastOrigin = new Vector2(0, 5), raycastDirection = Vector2.down, attackDirection = Vector2.right,
                spawnsDistance = 2f, checkGroundDistance = 10f,
            };

            // No collider exists for the downward rays from (0,5) to hit within 10 units. The task
            // still ends with Success within 1 s, but no explosion is placed.
            Assert.Equal(Status.Success, RunFrames(task, null, 1f));
            Assert.Empty(Spawned<HitBox>());
        }

        [Fact]
        public void AmonPunchWarnsAtEachPairThenRaisesPillarsThere()
        {
            var particle = Prefab("Warning").AddComponent<ParticleSystem>();
            var warning = particle.gameObject.AddComponent<ParticleVFX>().Set("particles", particle);
            var pillarPrefab = Prefab("Pillar");
            pillarPrefab.AddComponent<HitBox>();
            var amon = new GameObject("Amon").transform;
            var task = new AmonExplosivePunch
            {
                count = 2, distance = 1f, spacing = 2f, delay = 0.5f, preparationTime = 1f, duration = 10f,
                punchParticle = warning, explosivePillar = pillarPrefab.AddComponent<Lifetime>(), damage = new DamageData(),
            };

            // After 0.9 s the warnings stand at ±1 and ±3 around Amon at the origin, one pair at
            // each distance. The 1 s preparation time has not yet passed, so no pillar exists.
            RunFrames(task, amon, 0.9f);
            Assert.Equal(new[] { -3f, -1f, 1f, 3f }, SpawnedX<ParticleVFX>());
            Assert.Empty(Spawned<Lifetime>());

            // The pillars then rise at the same four x positions that the warnings marked.
            Assert.Equal(Status.Success, RunFrames(task, amon, 1f));
            Assert.Equal(new[] { -3f, -1f, 1f, 3f }, SpawnedX<Lifetime>());
        }

        [Fact]
        public void DanuThornsTakeDistinctPointsOnTheCentredLines()
        {
            // A fixed seed makes the random choice of points repeatable.
            Random.InitState(7);
            var danu = new GameObject("Danu").transform;
            var task = new DanuThornPoints
            {
                thornVerticalReference = new GameObject("Wall") { transform = { position = new Vector3(-5, 0) } }.transform,
                thornsVerticalPoints = 5, thornsVerticalSpacing = 2f, thornsVerticalCount = 5,
                thornHorizontalReference = new GameObject("Floor") { transform = { position = new Vector3(0, -3) } }.transform,
                thornsHorizontalPoints = 3, thornsHorizontalSpacing = 1f, thornsHorizontalCount = 2,
            };

            task.Execute(danu, null);

            var vertical = task.verticalPositions.value;
            // Five vertical points 2 apart, centred on the wall's line, give the y values -4, -2,
            // 0, 2 and 4.
            Assert.Equal(new[] { -4f, -2f, 0f, 2f, 4f }, vertical.Select(p => p.y).OrderBy(y => y));
            for (int i = 0; i < vertical.Count; i++)
                Assert.Equal(vertical[i].x > 0 ? 90f : 270f, task.verticalRotations.value[i].eulerAngles.z, 3);
            // The horizontal line offers three points 1 apart, centred on the floor at (0,-3): x
            // -1, 0 and 1. Two distinct ones are taken for thornsHorizontalCount 2.
            Assert.Equal(2, task.horizontalPositions.value.Select(p => p.x).Distinct().Count());
            Assert.All(task.horizontalPositions.value, p => Assert.Contains(p, new[] { new Vector3(-1, -3), new Vector3(0, -3), new Vector3(1, -3) }));
        }

        [Fact]
        public void EloriaGardenKeepsAllButTheSafePointsInsideTheLimits()
        {
            Random.InitState(1);
            var task = new EloriaGardenGrowth
            {
                distance = 1f, spacing = 1f, safePoints = 2,
                leftLimit = new Vector2(-3.5f, 0), rightLimit = new Vector2(3.5f, 0),
            };

            task.Execute(new GameObject("Eloria").transform, null);

            var points = task.returnedPoints.value;
            // Points 1 apart, starting 1 from Eloria at the origin and inside ±3.5, give six x
            // values: ±1, ±2 and ±3. With two safe points left out, four distinct points remain.
            Assert.Equal(4, points.Distinct().Count());
            Assert.All(points, p => Assert.Contains(p.x, new[] { -3f, -2f, -1f, 1f, 2f, 3f }));
        }
    }
}
