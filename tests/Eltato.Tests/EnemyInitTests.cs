/*
 * Checks the enemy init graph tasks against the area settings. Each test builds bare enemies with
 * MakeEnemy and runs a task's Execute with the enemy as agent and a null blackboard. It then
 * compares the task's graph variables and the enemy's data and health with the expected values.
 * The Gargoyle test covers both known area types and one out-of-range type. The Frog test shows a
 * task that needs no agent at all.
 */
using System;
using Eltato.AI;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Effects;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The enemy init tasks: each fills its graph's parameters from the area settings in
    /// Assets and sets up the enemy's health from them.
    /// </summary>
    public class EnemyInitTests : EngineTest
    {
        /// <summary>
        /// Gives a new GameObject on each call, so each enemy has its own data and health.
        /// EngineTest's constructor resets the engine before each test, so enemies from earlier
        /// tests are gone.
        /// </summary>
        private static Enemy MakeEnemy() => new GameObject("Enemy").AddComponent<Enemy>();

        [Fact]
        public void InitFillsTheGraphFromTheSettingsAndSetsUpTheEnemy()
        {
            var ghost = MakeEnemy();
            var trail = ghost.gameObject.AddComponent<TrailGenerator>();
            // The trail starts disabled so that the later check of trail.enabled shows that the
            // init task turned it on.
            trail.enabled = false;
            var frostGhost = new FrostGhostInit { trailGenerator = trail };

            Assert.Equal(Status.Success, frostGhost.Execute(ghost, null));
            Assert.Equal(6f, frostGhost.chaseRange.value);
            Assert.True(trail.enabled);
            // The damage data the ghost sends names the ghost's own transform as its sender.
            Assert.Same(ghost.transform, frostGhost.iceDamageData.value.Sender);
            Assert.Same(GameSettings.Areas.Cave.FrostGhost, ghost.Data);
            Assert.Equal(10, ghost.CurrentHealth);

            // The Aberration keeps a quarter of its health for its second stage; its body takes the rest.
            // Its spawn threshold leaves room under its most enemies for one more spawn.
            var aberration = MakeEnemy();
            var body = MakeEnemy();
            var aberrationInit = new AberrationInit { bodyEnemy = body };
            aberrationInit.Execute(aberration, null);
            // Worked numbers: a quarter of the full 10 is 2.5, and the expected second stage is 2.
            // The body gets the other 8, so the two add up to 10.
            Assert.Equal(2, aberrationInit.healthSecondStage.value);
            Assert.Equal(8, body.MaxHealth);
            Assert.Equal(10, aberration.MaxHealth);
            var settings = GameSettings.Areas.Temple.Aberration;
            // The threshold is checked against the same Temple settings object rather than a
            // literal.
            Assert.Equal(settings.MaxEnemies - settings.SpawnCount, aberrationInit.maxEnemiesThreshold.value);
        }

        [Fact]
        public void GargoyleTakesTheSettingsOfItsAreaAndFailsOnAnUnknownOne()
        {
            // Each task adds its trail and claw hit box to the enemy it will run on, so the two
            // area runs share no components.
            GargoyleInit Make(GargoyleType type, Enemy enemy) => new GargoyleInit
            {
                gargoyleType = type,
                trailGenerator = enemy.gameObject.AddComponent<TrailGenerator>(),
                clawHitBox = enemy.gameObject.AddComponent<HitBox>(),
            };
            var city = MakeEnemy();
            var cathedral = MakeEnemy();

            Make(GargoyleType.City, city).Execute(city, null);
            Make(GargoyleType.Cathedral, cathedral).Execute(cathedral, null);

            Assert.Same(GameSettings.Areas.City.Gargoyle, city.Data);
            Assert.Same(GameSettings.Areas.Cathedral.Gargoyle, cathedral.Data);
            var unknown = MakeEnemy();
            // The enum cast allows the value 2, but the task does not handle it. Execute is
            // expected to throw NotImplementedException.
            Assert.Throws<NotImplementedException>(() => Make((GargoyleType)2, unknown).Execute(unknown, null));
        }

        [Fact]
        public void CritterInitFillsItsValuesWithoutAnEnemy()
        {
            var frog = new FrogInit();

            // The frog task succeeds with both agent and blackboard null, so its values come from
            // the scene object settings alone.
            Assert.Equal(Status.Success, frog.Execute(null, null));
            // The jump is horizontal: the settings' distance on x and 0 on y.
            Assert.Equal(new Vector2(GameSettings.SceneObjects.FrogJumpDistance, 0), frog.jumpDistance.value);
        }
    }
}
