/*
 * Fires a volley of arrows. Entry plays the animation and sounds, reads the special move's
 * settings, spends mana and starts a spawn coroutine on the controller. The coroutine waits 0.2 s
 * and spawns the move's effect at the player. After startingTime it shoots one pooled arrow every
 * frequency seconds, from the player's position plus the arrow prefab's own position.
 * CheckConditions ends the state duration seconds after startingTime, and ExitState stops the
 * coroutine, so arrows fire only while the state lasts.
 */
using System.Collections;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.Projectiles;
using UnityEngine;

namespace Eltato.Player.States
{
    public class MultipleArrowsPS : SpecialMoveSPS
    {
        private float frequency;
        private float duration;
        private float velocity;

        private HitBox arrow;
        private PlayerDamageData damage;
        private MultiplesArrows specialMove;
        /// <summary>
        /// Entry time plus 0.3 s; both the first arrow and the end of the state are timed from it.
        /// </summary>
        private float startingTime;

        private IEnumerator spawnCoroutine;

        public override void EnterState()
        {
            Animator.SpecialMultipleArrows();
            SFX.MultipleArrows();
            SFX.SpecialVoice();
            Arsenal.SetWeaponPivot(this);
            specialMove = Arsenal.SpecialMove as MultiplesArrows;
            frequency = specialMove.Frequency;
            duration = specialMove.Duration;
            velocity = specialMove.Velocity;
            arrow = specialMove.Arrow;
            damage = specialMove.PlayerDamage;
            Controller.Status.ConsumeMP(specialMove.ManaCost);
            Physics.FullFriction();
            startingTime = Time.time + 0.3f;
            spawnCoroutine = SpawnArrows();
            Controller.StartCoroutine(spawnCoroutine);
        }

        private IEnumerator SpawnArrows()
        {
            yield return new WaitForSeconds(0.2f);
            var spawnPosition = Physics.Transform.position;
            ObjectPool.SpawnPooledObject(specialMove.effects, spawnPosition, Physics.Transform.rotation);
            while (true)
            {
                if (Time.time > startingTime)
                {
                    // The prefab's transform position serves as an offset from the player, and the
                    // rotation follows the player's.
                    spawnPosition = Physics.Transform.position + specialMove.Arrow.transform.position;
                    var newArrow = (ArrowProjectile) ObjectPool.SpawnPooledObject(arrow, spawnPosition, Physics.Transform.rotation);
                    newArrow.Init(Vector2.zero, 5, 0);
                    newArrow.SetForceImpactOnCollision(true);
                    newArrow.PrepareToShoot();
                    newArrow.Shoot(Arsenal.GetSpecialDamage(damage), velocity);
                    yield return new WaitForSeconds(frequency);
                }
                // Polls every frame until startingTime passes, and again after each arrow's wait
                // before the next check.
                yield return null;
            }
        }

        public override void CheckConditions()
        {
            // Overrides the base animator check, so the state lasts 0.3 s plus duration from
            // entry, whatever the animation does.
            if (Time.time - startingTime > duration)
            {
                SwitchState<IdlePS>();
            }
        }

        public override void ExitState() => Controller.StopCoroutine(spawnCoroutine);

        /// <summary>
        /// Empty, so primary presses can't interrupt the volley.
        /// </summary>
        protected override void OnPrimaryPressed()
        {
        }
    }
}
