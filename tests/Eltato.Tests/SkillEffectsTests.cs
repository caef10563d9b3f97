/*
 * Tests potion effects as the player's status runs them. A fresh save slot, a wired gameplay
 * controller and a player built inactive, given its collider and wired before activation, make up
 * the scene. Each potion holds a single effect whose particle effect is an inactive object. The
 * tests advance time with EngineLoop.Run to check when attribute changes start and when they stop.
 */
using System;
using System.Collections.Generic;
using Eltato.Data;
using Eltato.Effects;
using Eltato.Gameplay;
using Eltato.Persistence;
using Eltato.Player;
using Eltato.Player.References;
using Eltato.SkillEffects;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The skill effects as the player's status runs them, with a new game's player in the gameplay
    /// scene.
    /// </summary>
    public class SkillEffectsTests : EngineTest, IDisposable
    {
        private readonly PlayerController player;

        public SkillEffectsTests()
        {
            PersistenceManager.NewSlot();
            var gameplay = new GameObject("Gameplay").AddComponent<GameplayController>();
            Inspector.Wire(gameplay, gameplay.transform);

            var root = new GameObject("Player");
            root.SetActive(false);
            root.AddComponent<Rigidbody2D>();
            player = root.AddComponent<PlayerController>();
            // The composite collider is set on the physics part before Wire and activation, so the
            // player's setup finds it.
            player.Physics.Set("playerCollider", root.AddComponent<CompositeCollider2D>());
            Inspector.Wire(player, root.transform);
            root.SetActive(true);
        }

        public void Dispose()
        {
            // The player object is destroyed after each test so that the next test builds its own.
            UnityEngine.Object.DestroyImmediate(player.gameObject);
        }

        private static T Effect<T>(T effect) where T : PotionEffect
        {
            var fx = new GameObject("FX");
            fx.SetActive(false);
            // A booster takes the particle effect under boostFX, and any other effect takes it
            // under restorationFX.
            return effect.Set(effect is AttributeBooster ? "boostFX" : "restorationFX", fx.AddComponent<ParticleVFX>());
        }

        private static PotionItemData Potion(PotionEffect effect)
        {
            return ScriptableObject.CreateInstance<PotionItemData>().Set("drinkEffects", new List<PotionEffect> { effect });
        }

        [Fact]
        public void ABoostLastsItsDurationFromTheLastDrinkWithoutStacking()
        {
            var potion = Potion(Effect(new AttributeBooster().Set("modifier", BoostModifier.Heath).Set("value", 20).Set("duration", 7f)));
            var attributes = PlayerReference.Attributes;
            int maxHP = attributes.MaxHP;

            // The boost adds 20 max HP for 7 s. A second drink at 5 s adds nothing more but
            // restarts the 7 s: at 11.9 s the boost still holds, though the first drink's time
            // ended at 7 s, and by 12.1 s it is gone.
            player.Status.DrinkPotion(potion);
            Assert.Equal(maxHP + 20, attributes.MaxHP);
            EngineLoop.Run(5f);
            player.Status.DrinkPotion(potion);
            Assert.Equal(maxHP + 20, attributes.MaxHP);

            EngineLoop.Run(6.9f);
            Assert.Equal(maxHP + 20, attributes.MaxHP);
            EngineLoop.Run(0.2f);
            Assert.Equal(maxHP, attributes.MaxHP);
        }

        [Fact]
        public void ARestoreTicksAtOnceThenEveryTickTimeUntilItsTicksAreDone()
        {
            var potion = Potion(Effect(new RestorePoints().Set("restoration", 12).Set("attributeType", BattleSystem.AttributePoints.Life)));
            var attributes = PlayerReference.Attributes;
            attributes.CurrentHP = 10;

            // 12 points are restored 3 at a time. The first 3 come at once (10 to 13), three more
            // ticks within 3.1 s reach 22 (10 + 12), and the next 3 s add nothing.
            player.Status.DrinkPotion(potion);
            Assert.Equal(13, attributes.CurrentHP);
            EngineLoop.Run(3.1f);
            Assert.Equal(22, attributes.CurrentHP);
            EngineLoop.Run(3f);
            Assert.Equal(22, attributes.CurrentHP);
        }
    }
}
