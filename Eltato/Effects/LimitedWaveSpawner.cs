/*
 * Wave spawner that counts its spawns and returns to the pool once wavesAmount waves have been
 * made.
 */
using Eltato.BattleSystem;
using Eltato.ObjectPooling;

namespace Eltato.Effects
{
    public class LimitedWaveSpawner : WaveSpawner
    {
        private int currentWave;
        private int wavesAmount;

        /// <summary>
        /// Checked after the base step, which may spawn, so the object leaves on the step of its
        /// last wave; while wavesAmount is still zero it leaves at once, so the four-argument
        /// Active must run first.
        /// </summary>
        protected override void FixedUpdate()
        {
            base.FixedUpdate();
            if (currentWave >= wavesAmount) this.ReturnToPool();
        }

        public override void Spawn()
        {
            base.Spawn();
            currentWave++;
        }

        public void Active(float speed, float spawnFrequency, DamageData damage, int wavesAmount)
        {
            Active(speed, spawnFrequency, damage);
            currentWave = 0;
            this.wavesAmount = wavesAmount;
        }
    }
}
