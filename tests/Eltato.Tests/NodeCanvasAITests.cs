/*
 * Tests the enemy graph's condition and action tasks by calling their Check or Execute directly,
 * on an enemy, on a view detector or with no agent at all. Each test then asserts on the enemy's
 * health or active state, on the task's status, or on the blackboard value the task wrote. Every
 * test builds its own objects through MakeEnemy or new GameObjects. The random-position test seeds
 * Unity's generator first so that its twenty draws repeat.
 */
using System.Collections.Generic;
using Eltato.AI;
using Eltato.NodeCanvas.AI;
using Eltato.NodeCanvas.AI.General;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The enemy graph tasks (Eltato.NodeCanvas.AI), run on an enemy as its graph runs them.
    /// </summary>
    public class NodeCanvasAITests : EngineTest
    {
        /// <summary>
        /// Creates an enemy and sets its health at once, so the health is in place before any test
        /// damages it or reads it.
        /// </summary>
        private static Enemy MakeEnemy(int health)
        {
            var enemy = new GameObject("Enemy").AddComponent<Enemy>();
            enemy.Setup(health);
            return enemy;
        }

        [Fact]
        public void LifePercentageComparesHealthShareWithPercentage()
        {
            var enemy = MakeEnemy(120);
            // 120 health minus 90 damage leaves 30, a 25% share. The default comparison holds at
            // exactly 25, while GreaterThan does not, so the default has to accept an exact match.
            enemy.TakeDamage(new BattleSystem.Damage(enemy.transform, 90));
            var check = new CheckLifePercentage { percentage = 25f };

            Assert.True(check.Check(enemy, null));
            check.checkType = ParadoxNotion.CompareMethod.GreaterThan;
            Assert.False(check.Check(enemy, null));
        }

        [Fact]
        public void CheckViewWritesTheTargetFoundInRangeAndKeepsItOtherwise()
        {
            var view = new GameObject("View").AddComponent<ViewDetection>();
            var sight = view.gameObject.AddComponent<CircleCollider2D>();
            var player = new GameObject("Player").AddComponent<BoxCollider2D>();
            var previous = new GameObject("Previous").transform;
            // target starts bound to an unrelated transform so the test can see whether a failed
            // check overwrites it.
            var check = new CheckView { target = previous };

            // With nothing inside the sight collider, the check fails and target still holds the
            // earlier transform.
            Assert.False(check.Check(view, null));
            Assert.Same(previous, check.target.value);

            // DeliverTrigger pushes the player's collider into the sight trigger on the
            // ViewDetection's own object. The next check succeeds and replaces target with the
            // player's transform.
            EngineLoop.DeliverTrigger(sight, player);
            Assert.True(check.Check(view, null));
            Assert.Same(player.transform, check.target.value);
        }

        [Fact]
        public void KillEnemyDeactivatesIt()
        {
            var enemy = MakeEnemy(10);

            // One Execute finishes the task: it reports Success straight away rather than Running,
            // with health at 0 and the object inactive.
            Assert.Equal(Status.Success, new KillEnemy().Execute(enemy, null));
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal(0, enemy.CurrentHealth);
        }

        [Fact]
        public void RandomPositionsStayInsideTheCircleAndTheRect()
        {
            // The fixed seed makes every run draw the same twenty points, so a failing point can
            // be reproduced.
            Random.InitState(3);
            var circle = new RandomPositionInsideCircle { center = new Vector3(2, 0, 5), radius = 3f };
            var rect = new RandomPositionInsideRect { center = new Vector3(10, 0, 0), size = new Vector2(4, 2) };
            for (int i = 0; i < 20; i++)
            {
                // Both tasks run with no agent and no blackboard, and each call writes a new point
                // into its returnedPosition variable.
                circle.Execute(null, null);
                rect.Execute(null, null);
                Vector3 inCircle = circle.returnedPosition.value;
                Vector2 inRect = rect.returnedPosition.value;
                // The circle is checked in the XY plane around (2, 0) with radius 3, and z must
                // keep the centre's 5. The 4 by 2 rect centred at (10, 0) spans x 8 to 12 and y -1
                // to 1.
                Assert.True(Vector2.Distance(inCircle, new Vector2(2, 0)) <= 3f);
                Assert.Equal(5f, inCircle.z);
                Assert.InRange(inRect.x, 8f, 12f);
                Assert.InRange(inRect.y, -1f, 1f);
            }
        }

        [Fact]
        public void ReturnDefeatedEnemiesPoolsTheInactiveOnesAndKeepsTheActive()
        {
            var pivot = new GameObject("Pivot").transform;
            var standing = MakeEnemy(10);
            // Only this enemy is parented under pivot and killed, which makes it the entry the
            // task must take out of the list.
            var defeated = MakeEnemy(10);
            defeated.transform.SetParent(pivot, false);
            defeated.KillEnemy();
            var task = new ReturnDefeatedEnemies { list = new List<Enemy> { standing, defeated } };

            task.Execute(null, null);

            // The list keeps only the standing enemy. The defeated enemy's parent pivot ends
            // inactive, while the enemy's own object is active again after having been killed.
            Assert.Equal(new[] { standing }, task.list.value);
            Assert.False(pivot.gameObject.activeSelf);
            Assert.True(defeated.gameObject.activeSelf);
        }

        [Fact]
        public void DamageTasksHitTheAgentWithAFixedOrAPercentageAmount()
        {
            var enemy = MakeEnemy(45);

            // 10% of 45 is 4.5, which is applied as 4 damage, leaving 41. The fixed 6 then brings
            // health to 35.
            new TakePercentageDamage { damagePercentage = 10f }.Execute(enemy, null);
            Assert.Equal(41, enemy.CurrentHealth);

            new TakeDamage { damageValue = 6 }.Execute(enemy, null);
            Assert.Equal(35, enemy.CurrentHealth);
        }

        [Fact]
        public void WaitDamageRunsUntilTheAgentIsHit()
        {
            var enemy = MakeEnemy(10);
            var wait = new WaitDamage();

            // Repeated ticks stay Running while no damage arrives. The hit alone turns status to
            // Success without another Execute, so the task reacts to the damage itself rather than
            // to being ticked.
            Assert.Equal(Status.Running, wait.Execute(enemy, null));
            Assert.Equal(Status.Running, wait.Execute(enemy, null));
            enemy.TakeDamage(new BattleSystem.Damage(enemy.transform, 1));

            Assert.Equal(Status.Success, wait.status);
        }
    }
}
