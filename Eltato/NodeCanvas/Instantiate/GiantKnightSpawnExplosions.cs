/*
 * Spawns a row of pooled explosion hitboxes one after another. Each spawn casts a ray from the
 * current origin and places a damaging explosion at the hit point. The origin then steps sideways
 * by attackDirection.x times spawnsDistance, and its y is reset to the starting height. The task
 * ends after amount steps, and misses count as steps.
 */
using Eltato.BattleSystem;
using Eltato.ObjectPooling;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.Instantiate
{
    [Category("Eltato/Instantiate")]
    public partial class GiantKnightSpawnExplosions : ActionTask
    {
        public BBParameter<Vector2> raycastDirection;
        public BBParameter<float> checkGroundDistance;
        public BBParameter<LayerMask> layers;
        public BBParameter<float> timeBetweenSpawns;
        public BBParameter<Vector2> raycastOrigin;
        public BBParameter<int> amount;
        public BBParameter<HitBox> prefab;
        public BBParameter<DamageData> damage;
        public BBParameter<Vector2> attackDirection;
        public BBParameter<float> spawnsDistance;

        private float timer;
        private int currentAmount;
        private Vector2 currentRaycastOrigin;

        protected override void OnExecute()
        {
            // Starting at the full interval means the first update already exceeds it, so the
            // first explosion spawns immediately.
            timer = timeBetweenSpawns.value;
            currentAmount = 0;
            currentRaycastOrigin = raycastOrigin.value;
        }

        protected override void OnUpdate()
        {
            // The timer grows by the fixed physics step on each update call, not by the frame's
            // real duration.
            timer += Time.fixedDeltaTime;
            if (timer > timeBetweenSpawns.value)
            {
                timer = 0;
                SpawnObject();
            }

            // The count is checked after spawning. An amount of 0 or less still produces one spawn
            // on the first update before the task ends.
            if (currentAmount >= amount.value)
                EndAction(true);
        }

        void SpawnObject()
        {
            RaycastHit2D hit = Physics2D.Raycast(currentRaycastOrigin, raycastDirection.value, checkGroundDistance.value, layers.value);
            if (hit)
            {
                HitBox explosion = ObjectPool.SpawnPooledObject(prefab.value, hit.point, Quaternion.identity);
                explosion.SetDamage(damage.value);
            }

            // x moves along the attack direction while y returns to the original height. Origin x
            // 2, direction x -1 and distance 3 give x values 2, -1, -4.
            Vector2 newOrigin = new Vector2(currentRaycastOrigin.x + (attackDirection.value.x * spawnsDistance.value), raycastOrigin.value.y);
            currentRaycastOrigin = newOrigin;
            currentAmount++;
        }
    }
}
