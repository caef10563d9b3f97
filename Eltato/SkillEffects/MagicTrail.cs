/*
 * Setup attaches an orb generator to a projectile, so the projectile drops explosive orbs with the
 * given damage every spawDistance units, each lasting orbDuration seconds. Start and End are not
 * overridden here, and Update never reports finished.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared;
using Eltato.SkillEffects.Components;
using UnityEngine;

namespace Eltato.SkillEffects
{
    [Serializable]
    public class MagicTrail : EquipmentEffect
    {
        [SerializeField] private PlayerDamageData playerDamageData;
        public PlayerDamageData PlayerDamageData => playerDamageData;

        [SerializeField] private float spawDistance = 2.0f;
        [SerializeField][Range(0, 10)] private float orbDuration = 5.0f;
        [Header("Prefab")]
        [SerializeField] private ExplosiveOrb orbGenerator;
        public override bool Update()
        {
            return false;
        }

        public void Setup(Transform projectile, Damage damage)
        {
           ExplosiveOrbGenerator explosiveOrbGenerator = projectile.gameObject.AddComponent<ExplosiveOrbGenerator>();
           explosiveOrbGenerator.Setup(orbGenerator, damage, spawDistance, orbDuration);
        }
    }
}
