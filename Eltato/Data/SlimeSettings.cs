/*
 * Slime movement tuning: walking and wall-climbing speeds plus dash range and speed.
 */
using UnityEngine;

namespace Eltato.Data
{
    public partial class SlimeSettings : EnemyData
    {
        public float moveSpeedWalking = 2f;
        public float moveSpeedUpWall = 2.5f;
        public float dashRange = 5f;
        public float dashSpeed = 4f;
    }
}
