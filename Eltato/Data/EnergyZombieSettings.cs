/*
 * Holds the EnergyZombie enemy's death explosion damage, patrol speed, grunt and idle timing, step
 * counts, orb spawning, and death charge and wait times as a Create-menu asset.
 */
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Eltato/EnergyZombie", fileName = "EnergyZombie")]
    public class EnergyZombieSettings : EnemyData
    {
        [Header("Death")]
        public DamageData explosionDamage;

        [Range(0.1f, 1)] public float PatrolSpeed = 0.5f;
        [Range(5, 10)] public float GruntWaitTime = 5;
        [Range(1, 6)] public float IdleTime = 3;
        /// <summary>
        /// MinSteps is an int with slider bounds 1–3, while MaxSteps is a float with bounds 4–7;
        /// the two ranges never overlap, and the default 3 is below MaxSteps' default of 5.
        /// </summary>
        [Range(1, 3)] public int MinSteps = 3;
        [Range(4, 7)] public float MaxSteps = 5;

        [Header("Orbs")]
        [VectorSlider(0.001f, 1)]
        public Vector2 OrbManaPercentAmount = new Vector2(0.05f, 0.1f);
        [Range(0.01f, 0.5f)] public float SpawnOrbsTime = 0.1f;
        [Range(1, 9)] public float OrbSpeed = 4;
        public float OrbRotationSpeed = 450;
        [Range(0.01f, 2)] public float OrbDisappearDistance = 1;

        [Range(1, 5)] public float DeathChargeTime = 3;
        [Range(1, 5)] public float DeathWaitTime = 3;
    }
}
