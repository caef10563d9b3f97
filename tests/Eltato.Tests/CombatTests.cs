/*
 * Checks how damage flows. Hit boxes and traps deal damage through triggers, projectiles hand
 * damage on, enemies lose health and die, and a wave spawner leaves pooled hit boxes behind. Each
 * hit is delivered by hand with DeliverTrigger, so a test controls exactly how many hits land.
 */
using System.Collections.Generic;
using Eltato.AI;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Effects;
using Eltato.ObjectPooling;
using Eltato.Projectiles;
using Eltato.SceneObjects.Obstacles;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    public class CombatTests : EngineTest
    {
        /// <summary>
        /// Gives a damage range whose minimum and maximum are equal, so each hit deals exactly that
        /// value.
        /// </summary>
        private static DamageData Data(int value) => new DamageData { Value = new Vector2Int(value, value) };

        private static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// An enemy: the Enemy agent and its rigidbody on the root, its collider on a child, as hits
        /// reach the nearest hittable up from the collider.
        /// </summary>
        private static (Enemy enemy, Collider2D collider) MakeEnemy(int health)
        {
            var go = new GameObject("Enemy");
            go.AddComponent<Rigidbody2D>();
            var collider = new GameObject("Body").AddComponent<BoxCollider2D>();
            collider.transform.SetParent(go.transform, false);
            var enemy = go.AddComponent<Enemy>();
            enemy.Setup(health);
            return (enemy, collider);
        }

        /// <summary>
        /// Puts the trigger collider and rigidbody on one object. A Projectile also receives the
        /// rigidbody it moves with.
        /// </summary>
        private static (T hitBox, Collider2D collider) MakeHitBox<T>() where T : HitBox
        {
            var go = new GameObject("HitBox");
            var collider = go.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            var body = go.AddComponent<Rigidbody2D>();
            var hitBox = go.AddComponent<T>();
            if (hitBox is Projectile) hitBox.Set("rigidbody2d", body);
            return (hitBox, collider);
        }

        [Fact]
        public void HitBoxDealsItsDamageToWhatItTouchesAndRaisesOnApplyDamage()
        {
            var (enemy, enemyCollider) = MakeEnemy(20);
            var (hitBox, collider) = MakeHitBox<HitBox>();
            var hits = new List<IHittable>();
            hitBox.OnApplyDamage += hits.Add;
            hitBox.SetDamage(Data(5));

            // One trigger contact is delivered, so 20 - 5 leaves 15, and OnApplyDamage reports the
            // enemy once.
            EngineLoop.DeliverTrigger(collider, enemyCollider);

            Assert.Equal(15, enemy.CurrentHealth);
            Assert.Equal(new IHittable[] { enemy }, hits);
        }

        [Fact]
        public void DamageSourcesAddUpOrReplaceEachOther()
        {
            var (enemy, enemyCollider) = MakeEnemy(100);
            var (hitBox, collider) = MakeHitBox<HitBox>();

            // Sources added with += sum up: 3 + 4 takes health from 100 to 93.
            hitBox += Data(3);
            hitBox += Data(4);
            EngineLoop.DeliverTrigger(collider, enemyCollider);
            Assert.Equal(93, enemy.CurrentHealth);

            // A damage getter replaces the summed sources, so the next hit deals 10 and takes
            // health from 93 to 83.
            hitBox.SetDamageGetter(() => new Damage(hitBox.transform, 10));
            EngineLoop.DeliverTrigger(collider, enemyCollider);
            Assert.Equal(83, enemy.CurrentHealth);

            // SetDamage with false replaces the getter in turn: the next hit deals 1, from 83 to
            // 82.
            hitBox.SetDamage(Data(1), false);
            EngineLoop.DeliverTrigger(collider, enemyCollider);
            Assert.Equal(82, enemy.CurrentHealth);
        }

        [Fact]
        public void ProjectileShotWithAVelocityFliesWithItAndHandsItsDamageToItsHitBox()
        {
            var (enemy, enemyCollider) = MakeEnemy(20);
            var (projectile, collider) = MakeHitBox<Projectile>();

            // A velocity vector is applied to the rigidbody as given.
            projectile.Shoot(new Damage(Data(7)), new Vector2(3, 1));
            Assert.Equal(new Vector2(3, 1), projectile.Rigidbody.velocity);

            projectile.transform.rotation = Quaternion.Euler(0, 0, 90);
            // With only a speed, the projectile flies along its facing. Rotated 90° about z, it
            // moves straight up at 2.
            projectile.Shoot(new Damage(Data(7)), 2f);
            Assert.Equal(0f, projectile.Rigidbody.velocity.x, 4);
            Assert.Equal(2f, projectile.Rigidbody.velocity.y, 4);

            // The hit hands the 7 damage on (20 to 13), and the projectile deactivates itself.
            EngineLoop.DeliverTrigger(collider, enemyCollider);
            Assert.Equal(13, enemy.CurrentHealth);
            Assert.False(projectile.gameObject.activeSelf);
        }

        [Fact]
        public void EnemySetUpFromItsSettingsTakesDamageAndDiesAtZeroHealth()
        {
            var settings = ScriptableObject.CreateInstance<BatSettings>().Set("maxHealth", 10);
            var enemy = new GameObject("Enemy").AddComponent<Enemy>();
            var taken = new List<int>();
            enemy.OnTakeDamage += info => taken.Add(info.Damage.Value);
            enemy.Setup(settings);

            // The settings asset gives 10 health, so 4 damage leaves 6.
            enemy.TakeDamage(new Damage(null, 4));
            Assert.Equal(6, enemy.CurrentHealth);
            Assert.True(enemy.gameObject.activeSelf);

            // The hit of 9 empties health to 0 rather than below it, and the event reports 9. The
            // hit at 0 health raises no event, so taken stays {4, 9}.
            enemy.TakeDamage(new Damage(null, 9));
            enemy.TakeDamage(new Damage(null, 1));
            Assert.Equal(0, enemy.CurrentHealth);
            Assert.Equal(new[] { 4, 9 }, taken);

            // The graph's death ends with the kill task, which marks the enemy defeated.
            Assert.True(enemy.gameObject.activeSelf);
            enemy.KillEnemy();
            Assert.False(enemy.gameObject.activeSelf);
        }

        [Fact]
        public void TrapKillsBodiesOnItsInstaKillLayerAndOnlyHurtsTheRest()
        {
            var (trap, collider) = MakeHitBox<Trap>();
            // The mask 1 << 9 selects layer 9 only.
            trap.Set("instaKillLayer", (LayerMask)(1 << 9));
            trap.SetDamage(Data(2), false);
            var (walker, walkerCollider) = MakeEnemy(30);
            var (faller, fallerCollider) = MakeEnemy(30);
            fallerCollider.gameObject.layer = 9;

            EngineLoop.DeliverTrigger(collider, walkerCollider);
            EngineLoop.DeliverTrigger(collider, fallerCollider);

            // The walker on the default layer loses only 2, while the faller on layer 9 is killed
            // outright.
            Assert.Equal(28, walker.CurrentHealth);
            Assert.Equal(0, faller.CurrentHealth);
        }

        [Fact]
        public void LimitedWaveSpawnsItsPooledHitBoxesThenReturns()
        {
            var prefab = Inactive("Wave hit box").AddComponent<HitBox>();
            var go = Inactive("Wave");
            var body = go.AddComponent<Rigidbody2D>();
            var spawner = go.AddComponent<LimitedWaveSpawner>().Set("rigidbod", body)
                .Set("colliderCheck", go.transform).Set("prefab", prefab);
            go.SetActive(true);
            // Activation sets a horizontal velocity of 5 at once.
            spawner.Active(5, 0.1f, Data(2), 3);
            Assert.Equal(new Vector2(5, 0), body.velocity);

            // The prefab is inactive, so only spawned copies are counted. After 0.34 s two hit
            // boxes are out and the wave is still active. The step that spawns the third and last
            // of the 3 also deactivates the wave.
            EngineLoop.Run(0.34f);
            Assert.Equal(2, Object.FindObjectsOfType<HitBox>().Length);
            Assert.True(go.activeSelf);
            EngineLoop.Step(0.02f);
            Assert.Equal(3, Object.FindObjectsOfType<HitBox>().Length);
            Assert.False(go.activeSelf);
        }
    }
}
