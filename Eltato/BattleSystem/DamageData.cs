/*
 * What a hit deals, as set in the settings assets: the value range rolled per hit, the damage
 * type, the hit effects it carries, and (once set up by its owner) the transform that sends it.
 */
using System;
using System.Collections.Generic;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.BattleSystem
{
    [Serializable]
    public class DamageData
    {
        /// <summary>
        /// Minimum in x and maximum in y; each hit rolls its value in this range.
        /// </summary>
        public Vector2Int Value { get => value; set => this.value = value; }
        public DamageType DamageType { get => damageType; set => damageType = value; }
        public List<HitEffect> HitEffects => hitEffects;
        public Transform Sender => sender;

        [SerializeField] private Vector2Int value = new Vector2Int(1, 1);
        [SerializeField] private DamageType damageType;
        [SerializeReference, SerializeField] private List<HitEffect> hitEffects = new List<HitEffect>();

        private Transform sender;

        /// <summary>
        /// Stamps the sender on this data and hands back a copy of it, so an enemy that sets up
        /// settings shared with others keeps its own sender after the next one sets them up.
        /// </summary>
        public DamageData Setup(Transform sender)
        {
            this.sender = sender;
            return (DamageData)MemberwiseClone();
        }
    }
}
