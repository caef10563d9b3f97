/*
 * Performs a spinning attack. Entry spawns a pooled hitbox and dust effect as children of the
 * player, plays the animation and sounds and spends mana. Each update turns the hitbox on for one
 * update whenever damageCooldown seconds have passed since the last pulse, and off otherwise. The
 * state ends duration seconds after entry, and ExitState returns both objects to the pool.
 */
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Player.States
{
    public class SpinAttackPS : SpecialMoveSPS
    {
        private HitBox attackInstance;
        private Transform dustEffect;
        private Data.SpinAttack specialMove;
        private float startingTime;
        private float lastDamageTime;

        public override void EnterState()
        {
            base.EnterState();
            specialMove = Arsenal.SpecialMove as Data.SpinAttack;
            startingTime = Time.time;
            Animator.SpecialSpin();
            SFX.SpecialVoiceShort();
            SFX.SpinAttackChains();
            attackInstance = ObjectPool.SpawnPooledObject(specialMove.attackPrefab, Physics.Transform.position,
                Physics.Transform.rotation, Physics.Transform);
            dustEffect = ObjectPool.SpawnPooledObject(specialMove.dustEffect, Physics.Transform.position, Physics.Transform.rotation, Physics.Transform);
            // The hitbox's damage comes from this getter, computed through Arsenal from the move's
            // player damage.
            attackInstance.SetDamageGetter(SpinDamageGetter);
            lastDamageTime = 0f;
            attackInstance.gameObject.SetActive(false);
            Physics.FullFriction();
            Controller.Status.ConsumeMP(specialMove.ManaCost);
        }

        private Damage SpinDamageGetter()
        {
            return Arsenal.GetSpecialDamage(specialMove.playerDamage);
        }

        public override void UpdateState()
        {
            base.UpdateState();
            // With damageCooldown 0.5, the hitbox is active for one update, then inactive for 0.5
            // s. lastDamageTime starting at 0 lets the first pulse fire on the first update.
            if (Time.time - lastDamageTime > specialMove.damageCooldown)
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
            // Overrides the base animator exit, so only duration ends the spin.
            if (Time.time - startingTime > specialMove.duration)
            {
                SwitchState<IdlePS>();
            }
        }

        public override void ExitState()
        {
            // Unity's object truthiness is false for null and destroyed objects, so only live
            // instances go back to the pool.
            if (attackInstance)
            {
                attackInstance.ReturnToPool();
            }

            if (dustEffect)
            {
                dustEffect.ReturnToPool();
            }

            Physics.NoFriction();
            base.ExitState();
        }
    }
}
