/*
 * Fires the ultimate beam. Entry plays the animation, spawns its VFX, spends mana and records the
 * start time. 1.75 s later, UpdateState spawns a pooled beam hitbox once, parented to the player
 * and given the move's Duration. The state ends Duration plus 2.25 s after entry, which is 0.5 s
 * after the beam's own duration ends, and ExitState returns the beam and VFX to the pool.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Effects;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Player.States
{
    public class UltimateBeamSPS : SpecialMoveSPS
    {
        private UltimateBeamComponent beamHitBox;
        private UltimateBeam specialMove;
        private float startingTime;
        private bool spawned;
        private AnimationVFX beamVFX;

        public override void EnterState()
        {
            Animator.SpecialUltimate();
            beamVFX = Controller.VFX.SpawnUltimateBeamVFX();
            specialMove = Arsenal.SpecialMove as UltimateBeam;
            startingTime = Time.time;
            spawned = false;
            Physics.FullFriction();
            Controller.Status.ConsumeMP(specialMove.ManaCost);
            Arsenal.SetWeaponPivot(this);
        }

        public override void UpdateState()
        {
            base.UpdateState();
            if (Time.time >= startingTime + 1.75f && !spawned)
            {
                // The prefab's own position serves as the offset from the player.
                var spawnPosition = Physics.Transform.position + specialMove.beamPrefab.transform.position;
                SFX.SpecialVoice();
                beamHitBox = (UltimateBeamComponent) ObjectPool.SpawnPooledObject(specialMove.beamPrefab, spawnPosition, Physics.Transform.rotation, Physics.Transform);
                beamHitBox.Init(specialMove.Duration);
                beamHitBox.SetDamageGetter(BeamDamageGetter);
                spawned = true;
            }
        }

        private Damage BeamDamageGetter()
        {
            return Arsenal.GetSpecialDamage(specialMove.playerDamage);
        }

        public override void CheckConditions()
        {
            // With Duration 3, the beam appears at 1.75 s and the state ends after 5.25 s.
            if (Time.time - startingTime > specialMove.Duration + 2.25f)
            {
                Animator.Idle();
                SwitchState<IdlePS>();
            }
        }

        public override void ExitState()
        {
            if (beamHitBox)
            {
                beamHitBox.ReturnToPool();
                // Cleared so the field holds no reference to a pooled object after it has been
                // returned.
                beamHitBox = null;
            }

            if (beamVFX)
            {
                beamVFX.ReturnToPool();
            }

            Physics.NoFriction();
            base.ExitState();
        }
    }
}
