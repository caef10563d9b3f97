/*
 * Builds a new game's player in code and drives it with input actions and engine steps. NewPlayer
 * makes a fresh slot, the gameplay controller, a floor on the ground layer and an inactive player
 * root. It adds the colliders, rigidbodies and child objects and sets the private fields the
 * player reads, and only then activates the root so the components start with all their references
 * in place. Each test presses actions and steps the engine, then reads the state machine, the
 * rigidbody, the attributes, the damage dealt and the results of graph tasks. Dispose releases
 * every action a test may have left held and destroys the player.
 */
using System;
using System.Linq;
using Eltato.AI;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Gameplay;
using Eltato.NodeCanvas.Player;
using Eltato.Persistence;
using Eltato.Player;
using Eltato.Player.References;
using Eltato.Player.States;
using Eltato.SceneObjects;
using FMODUnity;
using NodeCanvas.Framework;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// A new game's player (the settings' default inventory: a light sword and potions) made as its
    /// prefab would be, standing on a floor made in code.
    /// </summary>
    public class PlayerTests : EngineTest, IDisposable
    {
        /// <summary>
        /// The floor's layer and the player's groundLayer mask both use this index, so the ground
        /// check sees the floor only because the two match.
        /// </summary>
        private const int GroundLayer = 8;
        private readonly PlayerController player;
        private readonly Animator body;
        private readonly GameObject firstHit;

        /// <summary>
        /// Runs once for each test, so every test gets its own player. The Body animator and the
        /// FirstHit object are looked up by child name.
        /// </summary>
        public PlayerTests()
        {
            player = NewPlayer();
            body = player.transform.Find("Body").GetComponent<Animator>();
            firstHit = player.transform.Find("FirstHit").gameObject;
        }

        /// <summary>The player, made active on its floor with the gameplay scene's controller beside it.</summary>
        internal static PlayerController NewPlayer()
        {
            // A new slot makes the player start from a new game's data.
            PersistenceManager.NewSlot();
            // The gameplay scene's controller, whose popups the player spawns.
            var gameplay = new GameObject("Gameplay").AddComponent<GameplayController>();
            Inspector.Wire(gameplay, gameplay.transform);
            var floor = new GameObject("Floor") { layer = GroundLayer };
            // A box 1 high centred at y -0.5 puts the floor's top at y 0.
            floor.transform.position = new Vector3(0f, -0.5f);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);

            var root = new GameObject("Player");
            // The root stays inactive while its parts are added, so none of the player's
            // components run Awake or OnEnable before their fields are set.
            root.SetActive(false);
            root.AddComponent<Rigidbody2D>();
            var shape = root.AddComponent<BoxCollider2D>();
            shape.size = new Vector2(1f, 2f);
            // Size 1 by 2 with offset (0, 1) spans y 0 to 2 from the root, so the feet sit at the
            // root's position, on the floor's top.
            shape.offset = new Vector2(0f, 1f);
            // The box is merged into the CompositeCollider2D that is then given to the player as
            // playerCollider.
            shape.usedByComposite = true;
            var player = root.AddComponent<PlayerController>();

            var hurtBox = new GameObject("HurtBox");
            hurtBox.transform.SetParent(root.transform);
            // The hurt box is a trigger child with its own Rigidbody2D, and that body becomes
            // triggerRigidbody2d.
            hurtBox.AddComponent<BoxCollider2D>().isTrigger = true;
            // Each mask is a single bit: ground on layer 8, the default player layer on 9 and the
            // invincible player layer on 10.
            player.Physics.Set("playerCollider", root.AddComponent<CompositeCollider2D>())
                .Set("triggerRigidbody2d", hurtBox.AddComponent<Rigidbody2D>())
                .Set("groundLayer", (LayerMask)(1 << GroundLayer))
                .Set("playerDefault", (LayerMask)(1 << 9))
                .Set("playerInvincible", (LayerMask)(1 << 10));

            // The animator controller's defaults: playback speed 1 and the clips' lengths.
            var body = new GameObject("Body").AddComponent<Animator>();
            body.transform.SetParent(root.transform);
            body.SetFloat("SpeedMultiplier", 1f);
            // Gives the first light attack's state a length of half a second, for the attack test.
            body.SetStateLength("Light_FirstAttack", 0.5f);
            player.Animator.Set("playerAnimator", body);

            var firstHit = new GameObject("FirstHit");
            // The first hit box starts inactive. The attack test waits for it to become active
            // before a hit can land.
            firstHit.SetActive(false);
            firstHit.transform.SetParent(root.transform);
            firstHit.AddComponent<BoxCollider2D>().isTrigger = true;
            player.Arsenal.Set("lightHitBox", new EquippedHitbox().Set("first", firstHit.AddComponent<PlayerCombatHitbox>()));

            Inspector.Wire(player, root.transform);
            // Activating the root runs the components' startup, with every field already set.
            root.SetActive(true);
            return player;
        }

        public void Dispose()
        {
            // Input actions live beyond a single test, so held buttons are released and Move is
            // set back to zero before the player is destroyed.
            foreach (var action in new[] { "Player/Jump", "Player/Dash", "Player/PrimarySkill" })
                InputSystem.FindAction(action).Release();
            InputSystem.FindAction("Player/Move").Set(Vector2.zero);
            UnityEngine.Object.DestroyImmediate(player.gameObject);
        }

        private static PlayerSettings Settings => GameSettings.Player;

        [Fact]
        public void EveryStateOnceThenIdleRunsWithADirectionAndJumpsAtTheFirstJumpVelocity()
        {
            var factory = new PlayerStateFactory(player);
            // Every concrete PlayerState subclass in the assembly is requested through GetState<T>
            // by reflection, and the types returned must match in the same order.
            var getState = typeof(PlayerStateFactory).GetMethod(nameof(PlayerStateFactory.GetState));
            var concrete = typeof(PlayerState).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(PlayerState)) && !t.IsAbstract).ToList();
            var states = concrete.Select(t => getState.MakeGenericMethod(t).Invoke(factory, null)).ToList();
            Assert.Equal(concrete, states.Select(s => s.GetType()));
            // Asking twice for the same state type gives the same instance.
            Assert.Same(factory.GetState<JumpPS>(), factory.GetState<JumpPS>());

            Assert.IsType<IdlePS>(player.CurrentState);
            // Holding Move to the right turns Idle into Run after one step.
            InputSystem.FindAction("Player/Move").Set(Vector2.right);
            EngineLoop.Step(0.02f);
            Assert.IsType<RunPS>(player.CurrentState);

            InputSystem.FindAction("Player/Jump").Press();
            EngineLoop.Step(0.02f);
            var rigidbody = player.GetComponent<Rigidbody2D>();
            Assert.IsType<JumpPS>(player.CurrentState);
            // The jump sets the vertical velocity to the first jump velocity and the gravity scale
            // to the jump gravity, and it clears the FirstJump flag.
            Assert.Equal(Settings.Physics.FirstJumpVelocity, rigidbody.velocity.y);
            Assert.Equal(Settings.Physics.JumpGravity, rigidbody.gravityScale);
            Assert.False(player.Blackboard.FirstJump);
        }

        [Fact]
        public void WithoutItsFloorThePlayerFallsAndLandsIdleOnAFloorUnderItsFeet()
        {
            var floor = GameObject.Find("Floor").transform;
            // With the floor 50 units below, 0.2 s of frames leaves the player falling.
            floor.position = new Vector3(0f, -50f);
            EngineLoop.Run(0.2f);
            Assert.IsType<FallingPS>(player.CurrentState);

            // A box 1 high centred 0.5 below the collider's bottom puts the floor's top exactly at
            // the feet. Two steps are enough to land and go back to Idle.
            floor.position = new Vector3(0f, player.Physics.PlayerCollider.bounds.min.y - 0.5f);
            EngineLoop.Step(0.02f);
            EngineLoop.Step(0.02f);
            Assert.IsType<IdlePS>(player.CurrentState);
        }

        [Fact]
        public void DashCostsStaminaBelowZeroThenStaminaComesBackEachStepAtTheLowThenTheDefaultRate()
        {
            var attributes = PlayerReference.Attributes;
            InputSystem.FindAction("Player/Move").Set(Vector2.right);
            // One step with Move held puts the player into Run before the dash.
            EngineLoop.Step(0.02f);
            attributes.CurrentSP = 20.5f;

            InputSystem.FindAction("Player/Dash").Press();
            EngineLoop.Step(0.02f);
            Assert.IsType<GroundDashPS>(player.CurrentState);
            // 20.5 - 30, then one step of the low rate below zero: 0.02 s × 50 SP × 1.
            Assert.Equal(-8.5f, attributes.CurrentSP, 3);

            // Nine more steps at the low rate add 1 SP each (0.02 × 50 × 1): -8.5 + 9 = 0.5.
            for (int step = 0; step < 9; step++) EngineLoop.Step(0.02f);
            Assert.Equal(0.5f, attributes.CurrentSP, 3);
            // Once stamina is back at zero or above, the step uses the default rate: 0.02 s ×
            // MaxSP × DefaultStaminaRegeneration.
            EngineLoop.Step(0.02f);
            Assert.Equal(0.5f + 0.02f * attributes.MaxSP * Settings.Status.DefaultStaminaRegeneration, attributes.CurrentSP, 3);
        }

        [Fact]
        public void PrimaryInIdleWithALightWeaponPlaysTheFirstAttackAndItsHitBoxDealsTheRolledDamage()
        {
            var enemy = new GameObject("Enemy");
            enemy.AddComponent<Rigidbody2D>();
            var enemyCollider = enemy.AddComponent<BoxCollider2D>();
            var target = enemy.AddComponent<Enemy>();
            // The enemy starts with 100 health, and OnTakeDamage records the damage of each hit.
            target.Setup(100);
            Damage dealt = null;
            target.OnTakeDamage += info => dealt = info.Damage;

            InputSystem.FindAction("Player/PrimarySkill").Press();
            EngineLoop.Step(0.02f);
            Assert.IsType<StandMeleeAttackPS>(player.CurrentState);
            Assert.Equal("Light_FirstAttack", body.CurrentState);

            // A trigger delivered while the hit box is still inactive deals no damage.
            EngineLoop.DeliverTrigger(firstHit.GetComponent<BoxCollider2D>(), enemyCollider);
            Assert.Null(dealt);
            // Steps for at most 20 frames (0.4 s) until the first hit box turns active, then
            // delivers the trigger again.
            for (int step = 0; step < 20 && !firstHit.activeSelf; step++) EngineLoop.Step(0.02f);
            EngineLoop.DeliverTrigger(firstHit.GetComponent<BoxCollider2D>(), enemyCollider);

            var range = player.Inventory.GetPhysicalDamage();
            // A critical hit is divided back by the critical multiplier before it is compared with
            // the uncritical physical damage range.
            Assert.InRange(dealt.Critical ? dealt.Value / Settings.Status.CriticalDamageMultiplier : dealt.Value, range.x, range.y);
            // The enemy loses exactly the value that was dealt.
            Assert.Equal(100 - dealt.Value, target.CurrentHealth);
        }

        [Fact]
        public void DefenseCutsTheDamageTakenAndAtNoHealthThePlayerStartsDyingOnce()
        {
            // 25 armor from the added item becomes the player's Defense.
            var armor = ScriptableObject.CreateInstance<ArmorItemData>().Set("armor", 25);
            armor.name = "Mail";
            player.Inventory.AddItem(armor);
            var attributes = PlayerReference.Attributes;
            Assert.Equal(25, attributes.Defense);

            var enemyHit = new GameObject("EnemyHit");
            var hitCollider = enemyHit.AddComponent<BoxCollider2D>();
            var hitBox = enemyHit.AddComponent<HitBox>();
            var hurtBox = player.transform.Find("HurtBox").GetComponent<BoxCollider2D>();
            void Hit(int value)
            {
                // The damage range has the same value at both ends, so the amount is fixed.
                hitBox.SetDamage(new DamageData { Value = new Vector2Int(value, value) });
                EngineLoop.DeliverTrigger(hitCollider, hurtBox);
            }

            // 30 × 100 / (100 + 25 × 2) = 20 of 50.
            Hit(30);
            Assert.Equal(30, attributes.CurrentHP);
            EngineLoop.Step(0.02f);
            // One step after the hit the player is in SlightInjury, and 0.1 s later it is back in
            // Idle.
            Assert.IsType<SlightInjuryPS>(player.CurrentState);
            EngineLoop.Run(0.1f);
            Assert.IsType<IdlePS>(player.CurrentState);

            // With 30 HP, each hit of 60 deals 60 × 100 / 150 = 40, so the first already brings HP
            // to 0. The second hit comes after a step.
            Hit(60);
            EngineLoop.Step(0.02f);
            Hit(60);
            EngineLoop.Run(0.1f);
            Assert.Equal(0, attributes.CurrentHP);
            Assert.IsType<DyingPS>(player.CurrentState);
            // The last state is not Dying, so Dying was entered once and not again from itself.
            Assert.IsNotType<DyingPS>(player.LastState);
            // Regeneration does not bring a dead player's HP back.
            attributes.ModifyRegen(AttributePoints.Life, 5000);
            EngineLoop.Run(0.1f);
            Assert.Equal(0, attributes.CurrentHP);

            // Dying muffles every sound until the next player (the reloaded save's) starts.
            RuntimeManager.StudioSystem.getParameterByName("LPFmodulation", out float filter);
            Assert.Equal(1f, filter);
            // Making a new player sets the filter back to 0.
            NewPlayer();
            RuntimeManager.StudioSystem.getParameterByName("LPFmodulation", out filter);
            Assert.Equal(0f, filter);
        }

        [Fact]
        public void RestingAtASavePointRefillsThePoints()
        {
            var attributes = PlayerReference.Attributes;
            attributes.CurrentHP = 1;
            attributes.CurrentMP = attributes.CurrentSP = 0f;
            using var scene = new UIScene();
            var savePoint = scene.Make<SavePoint>();
            // A collider is added to the save point's interactable so that a trigger can be
            // delivered to it.
            var trigger = savePoint.Get<Interactable>("interactable").gameObject.AddComponent<BoxCollider2D>();

            // The player enters the trigger and Interact is tapped, and all three points refill to
            // their maximum.
            EngineLoop.DeliverTrigger(trigger, player.Physics.PlayerCollider);
            UIScene.Tap("Player/Interact");

            Assert.Equal((attributes.MaxHP, (float)attributes.MaxMP, (float)attributes.MaxSP), (attributes.CurrentHP, attributes.CurrentMP, attributes.CurrentSP));
        }

        [Fact]
        public void ManaTasksDrainOnlyManaThePlayerHasAndTheCheckComparesWhatIsLeft()
        {
            var attributes = PlayerReference.Attributes;
            attributes.CurrentMP = 40f;

            // Half of 40 MP drains 20.
            new DrainPlayerManaPercentage { percentage = 0.5f }.Execute(null, null);
            Assert.Equal(20f, attributes.CurrentMP);
            // The check passes at a value equal to what is left (20) and fails above it (25).
            Assert.True(new CheckPlayerMana { value = 20f }.Check(null, null));
            Assert.False(new CheckPlayerMana { value = 25f }.Check(null, null));
            // Draining 25 with only 20 left is refused and takes nothing. Draining 5 then succeeds
            // and leaves 15.
            new DrainPlayerMana { amount = 25f }.Execute(null, null);
            Assert.Equal(20f, attributes.CurrentMP);
            new DrainPlayerMana { amount = 5f }.Execute(null, null);
            Assert.Equal(15f, attributes.CurrentMP);
        }

        [Fact]
        public void AGraphActingOnThePlayersDamageableTransformReadsAndTakesAShareOfItsHealth()
        {
            var transforms = new GetPlayerTransform();
            transforms.Execute(null, null);
            var damageable = transforms.damageableTransform.value;

            // Half of MaxHP is taken, and CurrentHP ends at MaxHP / 2.
            new TakePercentageDamage { sender = damageable, damagePercentage = 50f }.Execute(damageable, null);
            Assert.Equal(PlayerReference.Attributes.MaxHP / 2, PlayerReference.Attributes.CurrentHP);
            Assert.True(new CheckLifePercentage { percentage = 50f }.Check(damageable, null));
        }

        [Fact]
        public void AttackWaitEndsOnlyForAnAttackWithinItsDistanceOfThePlayersPivot()
        {
            var transforms = new GetPlayerTransform();
            transforms.Execute(null, null);
            Assert.Equal((player.Pivot, player.Center, player.transform),
                (transforms.playerPivot.value, transforms.playerCenter.value, transforms.damageableTransform.value));
            WaitPlayerAttack WaitAt(float distance)
            {
                var agent = new GameObject("Enemy").transform;
                agent.position = player.Pivot.position + new Vector3(distance, 0f);
                // The waiting agent stands along x from the player's pivot: 2 units falls within
                // the 3-unit distance, 5 units does not.
                var wait = new WaitPlayerAttack { minDistance = 3f };
                wait.Execute(agent, null);
                return wait;
            }
            var near = WaitAt(2f);
            var far = WaitAt(5f);

            InputSystem.FindAction("Player/PrimarySkill").Press();
            EngineLoop.Step(0.02f);

            // Only the near wait ends on the attack. The far one keeps running until Stop ends it.
            Assert.Equal((Status.Success, Status.Running), (near.status, far.status));
            far.Stop();
        }
    }
}
