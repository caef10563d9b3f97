/*
 * Groups the seven City-area enemy settings assets in one serializable object; SerializeField lets
 * the inspector set the private fields, and the getter-only properties let other code read them
 * without reassigning them.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public class CitySettings
    {
        [SerializeField] private GargoyleSettings gargoyle;
        [SerializeField] private ThiefSettings thief;
        [SerializeField] private ScarecrowSettings scarecrow;
        [SerializeField] private ShieldManSettings shieldMan;
        [SerializeField] private BigMouthSettings bigMouth;
        [SerializeField] private BanditSettings bandit;
        [SerializeField] private NinjaSettings ninja;

        /// <summary>
        /// The properties come in a different order from the fields, but each one returns the field
        /// of the same name.
        /// </summary>
        public GargoyleSettings Gargoyle => gargoyle;
        public BigMouthSettings BigMouth => bigMouth;
        public ThiefSettings Thief => thief;
        public BanditSettings Bandit => bandit;
        public ScarecrowSettings Scarecrow => scarecrow;
        public ShieldManSettings ShieldMan => shieldMan;
        public NinjaSettings Ninja => ninja;
    }
}
