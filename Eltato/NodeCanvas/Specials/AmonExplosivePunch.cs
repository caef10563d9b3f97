/*
 * Runs a two-phase area attack timed from elapsedTime. First, warning particle pairs appear
 * mirrored on both sides of the agent along its right axis, one pair per delay, each farther out
 * by spacing. Then, starting preparationTime after the first warning, explosive pillar pairs
 * appear at the same offsets in the same order, with lifetime and damage set. The task ends when
 * count pillar pairs exist.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.Specials
{
    [Category("Eltato/Specials")]
    public partial class AmonExplosivePunch : ActionTask<Transform>
    {
        public BBParameter<float> preparationTime;
        public BBParameter<float> duration;
        public BBParameter<float> delay;
        public BBParameter<float> distance;
        public BBParameter<float> spacing;
        public BBParameter<ParticleVFX> punchParticle;
        public BBParameter<int> count;
        public BBParameter<Lifetime> explosivePillar;
        public BBParameter<DamageData> damage;

        private bool preparation;
        private int spawned;

        protected override string info => "Amon Explosive Punch";

        protected override void OnExecute()
        {
            preparation = true;
            spawned = 0;
        }

        protected override void OnUpdate()
        {
            if (preparation)
            {
                // The first pair needs no wait, and pair i waits delay·i. For example, delay 0.2
                // places pairs at 0, 0.2 and 0.4 s.
                if (elapsedTime >= delay.value * spawned)
                {
                    // Offset i is distance + spacing·i. Distance 2 and spacing 1.5 give 2, 3.5 and
                    // 5 on each side.
                    Vector3 direction = agent.right * (distance.value + spacing.value * spawned);
                    ParticleVFX p = ObjectPool.SpawnPooledObject(punchParticle.value, agent.position + direction);
                    p.SetupParticles(preparationTime.value);
                    ParticleVFX p2 = ObjectPool.SpawnPooledObject(punchParticle.value, agent.position - direction);
                    p2.SetupParticles(preparationTime.value);
                    spawned++;
                    // count must be at least 1. Otherwise the equality is never met and this phase
                    // keeps spawning.
                    if (spawned == count.value)
                    {
                        preparation = false;
                        // Resetting the counter lets the pillar phase reuse the same offsets from
                        // the innermost pair outward.
                        spawned = 0;
                    }
                }
            }
            else
            {
                // Pillar pair i appears at preparationTime + delay·i. That is exactly
                // preparationTime after its warning pair, the same value passed to that particle's
                // SetupParticles.
                if (elapsedTime - preparationTime.value >= delay.value * spawned)
                {
                    Vector3 direction = agent.right * (distance.value + spacing.value * spawned);
                    Lifetime pillar = ObjectPool.SpawnPooledObject(explosivePillar.value, agent.position + direction);
                    pillar.SetLifeTime(duration.value);
                    // The pillar prefab needs a HitBox component next to its Lifetime.
                    pillar.GetComponent<HitBox>().SetDamage(damage.value);

                    Lifetime pillar2 = ObjectPool.SpawnPooledObject(explosivePillar.value, agent.position - direction);
                    pillar2.SetLifeTime(duration.value);
                    pillar2.GetComponent<HitBox>().SetDamage(damage.value);

                    spawned++;

                    if (spawned == count.value)
                        EndAction(true);
                }
            }
        }
    }
}
