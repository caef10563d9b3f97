/*
 * Performs a rapid series of strikes. Entry spawns a pooled attack hitbox and a dust effect as
 * children of the player, spends mana and plays the animation. Each update turns the hitbox on for
 * a single update whenever strikeFrequency seconds have passed since the last pulse, and off
 * otherwise. The state ends duration seconds after entry, and ExitState returns both pooled
 * objects.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Player.States
{
    public class MultipleAttacksPS : SpecialMoveSPS
    {
        private float startingTime;
        private float lastDamageTime;

        private HitBox attackInstance;
        private Transform dustEffect;
        private MultipleAttacks specialMove;

        public override void EnterState()
        {
            base.EnterState();
            specialMove = Arsenal.SpecialMove as MultipleAttacks;
            startingTime = Time.time;
            Animator.SpecialMultipleAttacks();

            // Parented to the player transform, so the hitbox and dust follow the player during
            // the move.
            attackInstance = ObjectPool.SpawnPooledObject(specialMove.attackPrefab, Physics.Transform.position,
                Physics.Transform.rotation, Physics.Transform);
            
            dustEffect = ObjectPool.SpawnPooledObject(specialMove.dustEffect, Physics.Transform.position, Quaternion.identity, Physics.Transform);
            
            // The hitbox obtains its damage through this state's getter rather than holding a
            // fixed value.
            attackInstance.SetDamageGetter(MultipleAttackDamageGetter);
            // Zero makes the first update fire a strike at once, as long as Time.time already
            // exceeds strikeFrequency.
            lastDamageTime = 0f;
            attackInstance.gameObject.SetActive(false);
            Physics.FullFriction();
            Controller.Status.ConsumeMP(specialMove.ManaCost);
            SFX.MultipleAttacks();
            SFX.SpecialVoiceShort();
        }

        private Damage MultipleAttackDamageGetter()
        {
            return Arsenal.GetSpecialDamage(specialMove.damageData);
        }

        public override void UpdateState()
        {
            base.UpdateState();
            // With strikeFrequency 0.2, the hitbox is on for one update, off in every update for
            // the next 0.2 s, then on again.
            if (Time.time - lastDamageTime > specialMove.strikeFrequency)
            {
                attackInstance.gameObject.SetActive(true);
                lastDamageTime = Time.time;
            }
            else
            {
                attackInstance.gameObject.SetActive(false);
            }
        }
        
        public override void CheckConditions()
        {
            // Replaces the base animator check, so only duration ends the move.
            if (Time.time - startingTime > specialMove.duration)
            {
                SwitchState<IdlePS>();
            }
        }

        public override void ExitState()
        {
            // Only objects that were spawned are returned to the pool.
            if (attackInstance != null)
            {
                ObjectPool.ReturnToPool(attackInstance);
            }
            if (dustEffect != null)
            {
                ObjectPool.ReturnToPool(dustEffect);
            }
            Physics.NoFriction();
            base.ExitState();
        }
    }
    
}
