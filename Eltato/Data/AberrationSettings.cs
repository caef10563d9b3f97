/*
 * Extends the shared enemy data with the temple aberration's tuning: prefab lists for regular and
 * final spawns, a health percentage for its second stage, spawn counts and delays, and damage
 * forces. Field initializers only seed newly created assets; saved assets keep their own values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/Aberration",
        fileName = "Aberration")]
    public class AberrationSettings : EnemyData
    {
        public List<Transform> Enemies;
        public List<Transform> FinalEnemies;

        [Range(0, 100)]
        public float HealthPercentageSecondStage = 25f;
        public int SpawnCount = 1;
        public float DelayBetweenSpawn = 0.15f;

        public float BellyRadius = 0.6f;
        public float DelayAfterSpawn = 6f;
        public int MaxEnemies = 5;

        [Header("Damage Forces")]
        public Vector2 BodyDamageForce = new Vector2(250, 0);
        public float BodyDamageTorque = 500;
        public Vector2 StructureDamageForce = new Vector2(25, 0);
    }
}
