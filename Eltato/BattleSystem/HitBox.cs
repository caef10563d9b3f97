/*
 * Deals damage to whatever hittable thing its trigger touches: the nearest one from the collider's
 * object up its parents, so a shield collider under the player reaches the shield, not the player. The damage comes from one of three
 * sources, each replacing the others when set: damage data (a fresh Damage is rolled per hit, one
 * per data; += adds data), a fixed Damage, or a getter asked on every hit. After each hit the
 * attacker, if any, is told, and OnApplyDamage is raised with the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.BattleSystem
{
    public class HitBox : MonoBehaviour
    {
        private readonly List<DamageData> damageData = new List<DamageData>();
        private Damage damage;
        private Func<Damage> damageGetter;
        private IAttacker attacker;

        public event Action<IHittable> OnApplyDamage;

        public IAttacker Attacker => attacker;

        /// <summary>
        /// With add false the data replaces every other damage source; with add true it joins the
        /// data already set, so the hit box deals both.
        /// </summary>
        public void SetDamage(DamageData damageData, bool add = false)
        {
            if (!add) ClearDamage();
            this.damageData.Add(damageData);
        }

        public void SetDamage(Damage damage)
        {
            ClearDamage();
            this.damage = damage;
        }

        public void SetDamageGetter(Func<Damage> damageGetter)
        {
            ClearDamage();
            this.damageGetter = damageGetter;
        }

        public void SetAttacker(IAttacker attacker)
        {
            this.attacker = attacker;
        }

        public static HitBox operator +(HitBox hitBox, DamageData damageData)
        {
            hitBox.SetDamage(damageData, true);
            return hitBox;
        }

        protected virtual void OnTriggerEnter2D(Collider2D collision)
        {
            ApplyDamage(collision);
        }

        protected virtual void OnParticleCollision(GameObject other)
        {
            ApplyDamage(other.GetComponentInChildren<Collider2D>());
        }

        protected void ApplyDamage(Collider2D collider)
        {
            if (collider == null) return;
            var target = collider.GetComponentInParent<IHittable>();
            if (target == null) return;

            var contactPoint = collider.ClosestPoint(transform.position);
            foreach (var hit in GetDamages())
            {
                hit.AddHitBoxInfo(transform, contactPoint);
                target.TakeDamage(hit);
                attacker?.OnDamageDealt(new DamageInfo(hit, target));
            }

            OnApplyDamage?.Invoke(target);
        }

        private IEnumerable<Damage> GetDamages()
        {
            if (damageGetter != null) yield return damageGetter.Invoke();
            else if (damage != null) yield return damage;
            else
            {
                foreach (var data in damageData.ToArray())
                    yield return new Damage(data);
            }
        }

        private void ClearDamage()
        {
            damageData.Clear();
            damage = null;
            damageGetter = null;
        }
    }
}
