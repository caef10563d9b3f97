/*
 * Places the ground markers for a spike attack. It casts rays straight down from the player's
 * stored centre and from points that step outward on both sides. At each ground hit it spawns
 * pooled particles and plays a sound. Each side's hit point and a hit/miss flag are appended to
 * parallel left and right lists, in the shape LordFrostGhostSpikes reads by index. With an odd
 * spike count a centre marker goes down at once on execute and its transform is stored. Side pairs
 * then follow, one pair per timeBetweenCasts.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections.Generic;
using UnityEngine;
using Eltato.Audio;

namespace Eltato.NodeCanvas.AI
{
    [Category("Eltato/AI")]
    public partial class LordFrostGhostSpells : ActionTask
    {
        /// <summary>
        /// Starting x for both outward walks, and the origin of the centre ray.
        /// </summary>
        public BBParameter<Vector2> playerCenterAtCast;
        public BBParameter<List<Vector3>> leftSpawnPositions;
        public BBParameter<List<bool>> leftSpikesChecker;
        public BBParameter<List<Vector3>> rightSpawnPositions;
        public BBParameter<List<bool>> rightSpikesChecker;
        public BBParameter<float> checkGroundDistance;
        public BBParameter<float> particlesLifetime;
        public BBParameter<Transform> centerSpawnTransform;
        public BBParameter<int> spikesAmount;
        public BBParameter<float> timeBetweenCasts;
        public BBParameter<float> spikesDistance;
        public BBParameter<LayerMask> layerMask;
        public BBParameter<ParticleVFX> particlesPrefab;
        public BBParameter<SoundReference> soundData;

        /// <summary>
        /// Both walk positions are reset to the player centre on every execute. They then move
        /// apart by spikesDistance per pair.
        /// </summary>
        private Vector2 leftRaycastPosition;
        private Vector2 rightRaycastPosition;
        private int currentIndex;
        private bool hasCenterSpawn;
        private int centerTimerMod;

        protected override string info => "Spawn Lord Frost Ghost Spells";

        protected override void OnExecute()
        {
            leftRaycastPosition = playerCenterAtCast.value;
            rightRaycastPosition = playerCenterAtCast.value;
            currentIndex = 0;
            // An odd count reserves one spike for the centre. For example, 5 gives a centre plus 2
            // pairs; 4 gives 2 pairs and no centre.
            hasCenterSpawn = spikesAmount.value % 2 != 0;
            // Delays every side pair by one interval when a centre exists. With interval 0.3 and 5
            // spikes, pairs fall at 0.3 and 0.6. With 4 spikes they fall at 0 and 0.3.
            centerTimerMod = hasCenterSpawn ? 1 : 0;

            if (hasCenterSpawn)
                RaycastCenterSpell();
        }

        protected override void OnUpdate()
        {
            // Integer division drops the centre spike, so this counts pairs only. EndAction does
            // not return, so the update is left here once every pair is placed.
            if (currentIndex >= spikesAmount.value / 2)
            {
                EndAction(true);
                return;
            }

            if (elapsedTime >= (currentIndex + centerTimerMod) * timeBetweenCasts.value)
            {
                // Without a centre, the first pair moves only half a spacing so the pairs sit
                // evenly around the player. With spacing 2 and centre x 0, an even count gives x
                // ±1 then ±3, while an odd count gives 0, ±2, ±4.
                if (!hasCenterSpawn && currentIndex == 0)
                {
                    leftRaycastPosition.x -= spikesDistance.value / 2;
                    rightRaycastPosition.x += spikesDistance.value / 2;
                }
                else
                {
                    leftRaycastPosition.x -= spikesDistance.value;
                    rightRaycastPosition.x += spikesDistance.value;
                }

                // Both sides append an entry for every pair, hit or miss. This keeps index i of
                // each list pointing at pair i.
                RaycastSideSpell(leftRaycastPosition, leftSpawnPositions.value, leftSpikesChecker.value);
                RaycastSideSpell(rightRaycastPosition, rightSpawnPositions.value, rightSpikesChecker.value);

                currentIndex++;
            }
        }

        void RaycastCenterSpell()
        {
            RaycastHit2D hit = Physics2D.Raycast(playerCenterAtCast.value, Vector2.down, checkGroundDistance.value, (int)layerMask.value);
            if (hit)
            {
                ParticleVFX particles = ObjectPool.SpawnPooledObject(particlesPrefab.value, hit.point, Quaternion.identity);
                particles.SetupParticles(particlesLifetime.value);
                soundData.value.PlaySound(hit.point);
                // The transform is only written on a hit. On a miss the parameter keeps whatever
                // value it held before.
                centerSpawnTransform.value = particles.transform;
            }
        }

        void RaycastSideSpell(Vector2 raycastPosition, List<Vector3> sideSpikes, List<bool> spikesChecker)
        {
            RaycastHit2D hit = Physics2D.Raycast(raycastPosition, Vector2.down, checkGroundDistance.value, (int)layerMask.value);
            if (hit)
            {
                // The position and the flag are added together so the two lists stay the same
                // length.
                sideSpikes.Add(hit.point);
                spikesChecker.Add(true);

                ParticleVFX particles = ObjectPool.SpawnPooledObject(particlesPrefab.value, hit.point, Quaternion.identity);
                particles.SetupParticles(particlesLifetime.value);
                soundData.value.PlaySound(hit.point);
            }
            else
            {
                // A miss still appends a zero position and a false flag as a placeholder, so later
                // indexes stay aligned.
                sideSpikes.Add(Vector2.zero);
                spikesChecker.Add(false);
            }
        }
    }
}
