/*
 * Groups the player's input timing values, frame counts, cooldowns and per-class attack window
 * data into one serializable block that is embedded in the player settings asset rather than
 * stored as an asset of its own. Floats hold times and ints hold frame counts, and each value is
 * exposed unchanged through a read-only property.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    /// <summary>
    /// Serializable lets Unity store this class inline inside the asset that owns it.
    /// </summary>
    [Serializable]
    public class PlayerActionWindowSettings
    {
        /// <summary>
        /// The sliders bound these values only in the inspector; each getter returns the stored
        /// float as it is.
        /// </summary>
        [SerializeField, Range(0, 2)] private float timeToRememberJump = 0.1f;
        [SerializeField, Range(0, 2)] private float timeToRememberDash = 0.1f;
        [SerializeField, Range(0, 2)] private float timeToRememberActionDuringAttack = 0.1f;
        [SerializeField, Range(0, 2)] private float timeToRememberAttack = 0.1f;
        [SerializeField, Range(0, 2)] private float timeToRememberSecondarySkill = 0.1f;
        [SerializeField, Range(0, 2)] private float coyoteTime = 0.1f;
        /// <summary>
        /// Exposed as AttackTimeToCorrectFlip; renaming this field, like any serialized field,
        /// would drop the value already saved in existing assets.
        /// </summary>
        [SerializeField, Range(0, 2)] private float attackFlipCorrectionTime = 0.1f;

        /// <summary>
        /// Left at the int default of 0 unless set, unlike framesForStrongShoot, which starts at 1.
        /// </summary>
        [SerializeField, Range(0, 20)] private int framesForFrontThrow;
        [SerializeField, Range(0, 20)] private int framesForObliqueThrow;
        [SerializeField, Range(0, 20)] private int framesForStrongShoot = 1;
        [SerializeField, Range(0, 3)] private float timeForSpecialMove = 1.5f;
        [SerializeField, Range(0, 3)] private float specialMoveInputWindow = 0.3f;

        /// <summary>
        /// The spell frame counts and all three cooldowns default to 0 in a new asset.
        /// </summary>
        [SerializeField, Range(0, 20)] private int framesForSpellThrow = 0;
        [SerializeField, Range(0, 20)] private int framesForShortSpellThrow = 0;
        [SerializeField, Range(0, 5)] private float rangedSpellCooldown = 0;
        /// <summary>
        /// Space only adds a gap above this field in the inspector.
        /// </summary>
        [Space, SerializeField] private RangedSpellWindow rangedSpellWindow;
        [SerializeField, Range(0, 5)] private float rangedShootCooldown = 0;
        [SerializeField, Range(0, 5)] private float rangedShootStrongCooldown = 0;
        /// <summary>
        /// Light melee, heavy melee, assassin and scourge share the AttackWindow type, while the
        /// mage uses MageAttackWindow, so code reading MageWindows gets a different type from the
        /// other four.
        /// </summary>
        [SerializeField] private AttackWindow lightMeleeWindows;
        [SerializeField] private AttackWindow heavyMeleeWindows;
        [SerializeField] private MageAttackWindow mageWindows;
        [SerializeField] private AttackWindow assassinWindows;
        [SerializeField] private AttackWindow scourgeWindows;

        private const string SubWeapons = "Sub Weapons";
        private const string Items = "Items";
        private const string FacilitatorBuffer = "Facilitator Buffer";
        private const string LightMeleeWindow = "Light Melee Window";
        private const string HeavyMeleeWindow = "Heavy Melee Window";
        private const string MageWindow = "Mage Window";
        private const string AssassinWindow = "Assassin Window";
        private const string ScourgeWindow = "Scourge Window";
        private const string Spells = "Spells";
        private const string Ranged = "Ranged";
        private const string SpecialMoves = "Special Moves";

        public int FramesForFrontThrow => framesForFrontThrow;
        public int FramesForObliqueThrow => framesForObliqueThrow;
        public float TimeForSpecialMove => timeForSpecialMove;
        public int FramesForStrongShoot => framesForStrongShoot;

        public float TimeToRememberJump => timeToRememberJump;
        public float TimeToRememberDash => timeToRememberDash;
        public float TimeToRememberActionDuringAttack => timeToRememberActionDuringAttack;
        public float TimeToRememberAttack => timeToRememberAttack;
        public float TimeToRememberSecondarySkill => timeToRememberSecondarySkill;
        public float CoyoteTime => coyoteTime;
        public float AttackTimeToCorrectFlip => attackFlipCorrectionTime;

        public int FramesForSpellThrow => framesForSpellThrow;
        public int FramesForShortSpellThrow => framesForShortSpellThrow;
        public float RangedSpellCooldown => rangedSpellCooldown;
        public float RangedShootCooldown => rangedShootCooldown;
        public float RangedShootStrongCooldown => rangedShootStrongCooldown;
        public float SpecialMoveInputWindow => specialMoveInputWindow;

        /// <summary>
        /// LightWindows and HeavyWindows expose the lightMeleeWindows and heavyMeleeWindows fields
        /// under shorter names.
        /// </summary>
        public AttackWindow LightWindows => lightMeleeWindows;
        public AttackWindow HeavyWindows => heavyMeleeWindows;
        public MageAttackWindow MageWindows => mageWindows;
        public AttackWindow AssassinWindows => assassinWindows;
        public AttackWindow ScourgeWindows => scourgeWindows;
        public RangedSpellWindow RangedSpellWindow => rangedSpellWindow;
    }
}
