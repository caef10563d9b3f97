/*
 * Casts a meteor storm. Entry reads the special move's settings, mirrors its three spawn points to
 * the player's facing, spends mana, plays the summon animation and builds a queue of spawn
 * positions around the current position. Once the throw delay plus a fixed animation time has
 * passed and the buffered delay key is gone, UpdateState starts a coroutine on the controller and
 * switches straight to IdlePS. The coroutine keeps running after the state ends, taking one
 * position every frequency seconds and shooting a pooled meteor from each.
 */
using System.Collections;
using System.Collections.Generic;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Effects;
using Eltato.ObjectPooling;
using Eltato.Projectiles;
using UnityEngine;

namespace Eltato.Player.States
{
    public class MeteorStormSPS : SpecialMoveSPS
    {
        private float frequency;
        private float duration;
        private Vector2 direction;
        private float velocity;

        private LifetimeProjectile meteor;
        private PlayerDamageData playerdamage;
        private float offset;
        
        private float startingTime;
        private bool spawned;
        private Queue<Vector2> spawnPosition;
        /// <summary>
        /// Created in EnterState but started on the controller, so it keeps running after this
        /// state exits.
        /// </summary>
        private IEnumerator SpawnCoroutine;

        /// <summary>
        /// Seconds of summon animation waited after deltaTimeToThrow before the meteors start.
        /// </summary>
        private const float animationTime = 0.5f;
        private float deltaTimeToThrow;
        private float playerDirection;

        private Vector2 firstMeteorPosition;
        private Vector2 secondMeteorPosition;
        private Vector2 thirdMeteorPosition;

        public override void EnterState()
        {
            var specialMove = Arsenal.SpecialMove as MeteorStorm;
            playerDirection = Controller.Physics.Direction;
            InitMainParameters(specialMove);
            InitMeteorPositions(specialMove);
            // The key is held for the throw delay plus the animation time, and UpdateState waits
            // until the buffer no longer has it.
            this.FacilitatorBuffer.SendToBuffer(Blackboard.DeltaTimeToThrowMeteors, deltaTimeToThrow + animationTime);
            
            
            SFX.SpecialVoice();
            Status.ConsumeMP(specialMove.ManaCost);
            Physics.FullFriction();
            Animator.SpecialSummon();
            startingTime = Time.time + deltaTimeToThrow;
            spawned = false;

            StartQueue();

            SpawnCoroutine = SpawnMeteors();
        }

        private void InitMainParameters(MeteorStorm specialMove)
        {
            frequency = specialMove.Frequency;
            duration = specialMove.Duration;
            // The horizontal component flips with facing, so a storm set to fall rightward falls
            // leftward when the player faces left.
            direction = new Vector2(specialMove.Direction.x * playerDirection, specialMove.Direction.y);
            velocity = specialMove.Velocity;
            meteor = specialMove.meteor;
            playerdamage = specialMove.playerDamage;
            offset = specialMove.offset;
            deltaTimeToThrow = specialMove.deltaTimeToThrow;
        }

        private void InitMeteorPositions(MeteorStorm specialMove)
        {
            // The offset is added before mirroring; with x 2, offset 1 and facing -1, the meteor
            // spawns at -3 from the player.
            var firstMeteorPositionX = (specialMove.firstMeteorPosition.x + offset) * (int) playerDirection;
            var secondMeteorPositionX = (specialMove.secondMeteorPosition.x + offset) * (int) playerDirection;
            var thirdMeteorPositionX = (specialMove.thirdMeteorPosition.x + offset) * (int) playerDirection;
            firstMeteorPosition = new Vector2(firstMeteorPositionX, specialMove.firstMeteorPosition.y);
            secondMeteorPosition = new Vector2(secondMeteorPositionX, specialMove.secondMeteorPosition.y);
            thirdMeteorPosition = new Vector2(thirdMeteorPositionX, specialMove.thirdMeteorPosition.y);
        }

        private void StartQueue()
        {
            spawnPosition = new Queue<Vector2>();
            // The meteor count is duration over frequency, split into full rounds of first, second
            // and third positions plus a partial round. Duration 2 and frequency 0.25 give 8
            // meteors: two full rounds, then first and second.
            var qtdMeteors = Mathf.RoundToInt(duration / frequency);
            var roundDiv = Mathf.RoundToInt(qtdMeteors / 3);
            var roundMod = Mathf.RoundToInt(qtdMeteors % 3);
            // Positions are fixed from where the player stands at entry, so moving later doesn't
            // shift them.
            var position = new Vector2(Physics.Transform.position.x, Physics.Transform.position.y);
            for (var i = 0; i < roundDiv; i++)
            {
                spawnPosition.Enqueue(firstMeteorPosition + position);
                spawnPosition.Enqueue(secondMeteorPosition + position);
                spawnPosition.Enqueue(thirdMeteorPosition + position);
            }

            if (roundMod == 1)
            {
                spawnPosition.Enqueue(firstMeteorPosition + position);

            }
            else if (roundMod == 2)
            {
                spawnPosition.Enqueue(firstMeteorPosition + position);
                spawnPosition.Enqueue(secondMeteorPosition + position);
            }
        }

        public override void UpdateState()
        {
            base.UpdateState();
            var canPlay = !this.FacilitatorBuffer.HasKey(Blackboard.DeltaTimeToThrowMeteors);
            // spawned keeps the coroutine from starting twice, and the switch to IdlePS right
            // after ends the state.
            if (Time.time >= startingTime + animationTime && !spawned && canPlay)
            {
                VFX.SpecialMeteorEffect(-direction.x);
                spawned = true;
                Controller.StartCoroutine(SpawnCoroutine);
                this.SwitchState<IdlePS>();
            }
        }

        private IEnumerator SpawnMeteors()
        {
            // The coroutine starts only after this condition already holds, and time only
            // advances, so the loop ends solely through the empty queue.
            while (Time.time >= startingTime + animationTime)
            {
                if (spawnPosition.Count == 0)
                {
                    yield break;
                }
            
                var newMeteor = ObjectPool.SpawnPooledObject(meteor, spawnPosition.Dequeue(), Quaternion.identity);
                newMeteor.SetupLifetimeProjectile(3f);
                var newDamage = Arsenal.GetSpecialDamage(playerdamage);
                // Every meteor flies along the same mirrored direction at the move's velocity,
                // with its damage computed when it spawns.
                newMeteor.Shoot(newDamage, direction.normalized * velocity);
                yield return new WaitForSeconds(frequency);
            }
        }

        public override void CheckConditions()
        {
        }

        public override void ExitState()
        {
            // Removing the delay key here means the next cast starts with no leftover key.
            this.FacilitatorBuffer.RemoveKey(Blackboard.DeltaTimeToThrowMeteors);
            Physics.NoFriction();
        }
    }
    
}
