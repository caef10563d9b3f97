/*
 * One hit's worth of damage: its value, type and hit effects, who sent it, and (once a hit box
 * delivers it) the hit box and the contact point. Built from damage data (the value is rolled in
 * the data's range), from a sender and a flat value, or by an attacker with an already computed
 * value.
 */
using System.Collections.Generic;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.BattleSystem
{
    public class Damage
    {
        public DamageData DamageData { get; }
        public int Value { get; }
        public DamageType DamageType { get; }
        public bool Critical { get; }
        public IAttacker Attacker { get; }
        public Transform SenderTransform { get; }
        public Transform HitBoxTransform { get; private set; }
        public Vector2 ContactPoint { get; private set; }

        public List<HitEffect> HitEffects => DamageData != null ? DamageData.HitEffects : new List<HitEffect>();

        /// <summary>
        /// The sender's object name, or an empty string when there is no sender.
        /// </summary>
        public string SenderName => SenderTransform ? SenderTransform.name : string.Empty;

        public Damage(DamageData damageData)
        {
            DamageData = damageData;
            Value = damageData.Value.RandomRange();
            DamageType = damageData.DamageType;
            SenderTransform = damageData.Sender;
            ContactPoint = SenderTransform ? (Vector2)SenderTransform.position : Vector2.zero;
        }

        public Damage(Transform sender, int value)
        {
            Value = value;
            SenderTransform = sender;
            ContactPoint = sender ? (Vector2)sender.position : Vector2.zero;
        }

        public Damage(DamageData damageData, IAttacker attacker, int value, bool critical)
        {
            DamageData = damageData;
            DamageType = damageData.DamageType;
            Attacker = attacker;
            Value = value;
            Critical = critical;
            SenderTransform = attacker?.Pivot;
            ContactPoint = SenderTransform ? (Vector2)SenderTransform.position : Vector2.zero;
        }

        public void AddHitBoxInfo(Transform hitBox, Vector2 contactPoint)
        {
            HitBoxTransform = hitBox;
            ContactPoint = contactPoint;
        }
    }
}
