/*
 * Spawns pooled damaging ice spikes at positions recorded earlier on the blackboard. With an odd
 * spike count and a centre transform set, a centre spike appears on execute. After that, each
 * timeBetweenCasts interval spawns the left and right entries at the current index, skipping any
 * entry whose flag is false. Every spike gets its damage and lifetime through SetSpike.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    [Category("Eltato/AI")]
    public partial class LordFrostGhostSpikes : ActionTask
    {
        public BBParameter<List<Vector3>> leftSpawnPositions;
        public BBParameter<List<bool>> leftSpikesChecker;
        public BBParameter<List<Vector3>> rightSpawnPositions;
        public BBParameter<List<bool>> rightSpikesChecker;
        public BBParameter<float> iceSpikeLifetime;
        public BBParameter<int> spikesAmount;
        public BBParameter<Transform> centerSpawnTransform;
        public BBParameter<HitBox> spikePrefab;
        public BBParameter<float> timeBetweenCasts;
        public BBParameter<DamageData> iceDamageData;

        private int currentIndex;
        private bool hasCenterSpawn;
        private int centerTimerMod;
        private int sideSpikesCouples;

        protected override string info => "Spawn Lord Frost Ghost Spikes";

        protected override void OnExecute()
        {
            currentIndex = 0;
            // Integer division counts pairs only. For example, 5 spikes gives 2 couples and an odd
            // remainder for the centre.
            sideSpikesCouples = spikesAmount.value / 2;
            hasCenterSpawn = spikesAmount.value % 2 != 0;
            centerTimerMod = hasCenterSpawn ? 1 : 0;

            // The centre spike needs both an odd count and a transform. Without the transform,
            // only side spikes appear.
            if (hasCenterSpawn && centerSpawnTransform.value != null)
            {
                HitBox spikeSpawn = ObjectPool.SpawnPooledObject(spikePrefab.value, centerSpawnTransform.value.position);
                SetSpike(spikeSpawn);
            }
        }

        protected override void OnUpdate()
        {
            // The task finishes once the index passes the last pair. With 2 couples that happens
            // when currentIndex reaches 2.
            if (currentIndex > sideSpikesCouples - 1)
                EndAction(true);

            // centerTimerMod pushes the side pairs one interval after the centre spike. The strict
            // comparison means the first even-count pair waits until elapsedTime is above zero.
            if (elapsedTime > (currentIndex + centerTimerMod) * timeBetweenCasts.value)
            {
                // Each side list and its flag list must hold at least currentIndex + 1 entries,
                // with matching order.
                CheckListValue(leftSpawnPositions.value, leftSpikesChecker.value, currentIndex);
                CheckListValue(rightSpawnPositions.value, rightSpikesChecker.value, currentIndex);
                currentIndex++;
            }
        }

        void CheckListValue(List<Vector3> list, List<bool> checker, int index)
        {
            // A false flag marks a spot where no ground was found, so no spike is spawned there.
            if (!checker[index])
                return;

            HitBox spikeSpawn = ObjectPool.SpawnPooledObject(spikePrefab.value, list[index]);
            SetSpike(spikeSpawn);
        }

        void SetSpike(HitBox spikeSpawn)
        {
            spikeSpawn.SetDamage(iceDamageData.value);
            // The spike prefab must carry a LifetimeEvent component. Its lifetime is set to
            // iceSpikeLifetime.
            Lifetime lifetime = spikeSpawn.GetComponent<LifetimeEvent>();
            lifetime.SetLifeTime(iceSpikeLifetime.value);
        }
    }
}
