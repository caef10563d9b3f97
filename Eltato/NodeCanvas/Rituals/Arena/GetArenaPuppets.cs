/*
 * Spawns pooled arena puppets for one wave, placing one at each of six spawn points whose wave
 * slot holds an enemy, and gathers their animators into a blackboard list. The list is cleared
 * first, so it only ever holds the current wave's puppets. Each puppet is parented to its spawn
 * point and handed the enemy counter transform during setup.
 */
using System.Collections.Generic;
using Eltato.AI;
using Eltato.Data;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Rituals.Arena
{
    [Category("Eltato/Rituals/Arena")]
    [Description("Please describe what this ActionTask does.")]
    public class GetArenaPuppets : ActionTask
    {
        [Header("In")]
        public BBParameter<int> waveIndex;
        public BBParameter<Transform> enemyCounter;
        public BBParameter<ArenaPuppet> arenaPuppetPrefab;
        
        [Header("Points")]
        public BBParameter<Transform> pointLeftA;
        public BBParameter<Transform> pointUpA;
        public BBParameter<Transform> pointRightA;
        public BBParameter<Transform> pointLeftB;
        public BBParameter<Transform> pointUpB;
        public BBParameter<Transform> pointRightB;
        
        [Header("Out")]
        public BBParameter<List<Animator>> puppets;

        private ArenaSettings arenaSettings => GameSettings.Areas.FloatLands.Arena;

        protected override void OnExecute()
        {
            puppets.value.Clear();
            // waveIndex must lie between 0 and the wave count minus 1, because any other value
            // throws when the array is indexed.
            ArenaWave currentWave = arenaSettings.EnemyWave[waveIndex.value];
            
            SpawnPuppet(currentWave.EnemyLeftA, pointLeftA);
            SpawnPuppet(currentWave.EnemyUpA, pointUpA);
            SpawnPuppet(currentWave.EnemyRightA, pointRightA);
            SpawnPuppet(currentWave.EnemyLeftB, pointLeftB);
            SpawnPuppet(currentWave.EnemyUpB, pointUpB);
            SpawnPuppet(currentWave.EnemyRightB, pointRightB);
            
            EndAction(true);
        }

        private void SpawnPuppet(ArenaEnemy arenaEnemy, BBParameter<Transform> point)
        {
            // Empty slots are skipped, so a wave can fill fewer than six points and the animator
            // list can be shorter than six.
            if (!arenaEnemy) return;

            var puppet = ObjectPool.SpawnPooledObject(arenaPuppetPrefab.value, point.value.position, point.value.rotation, point.value);
            puppet.Setup(arenaEnemy, enemyCounter.value);
            puppets.value.Add(puppet.Animator);
        }
    }
}
