/*
 * Shared, changeable player state with no logic of its own: flags and values that any holder can
 * read and write, plus fixed string names.
 */
namespace Eltato.Player {

    public class PlayerBlackboard {

        //Jump Variables
        public bool CanAirDash { get; set; } = true;
        /// <summary>
        /// The jump and air flags start true, so a new blackboard allows the first and second jump,
        /// air actions, jump remembering and, through CanAirDash, an air dash.
        /// </summary>
        public bool FirstJump { get; set; } = true;
        public bool SecondJump { get; set; } = true;
        public bool AirActionEnabled {  get; set; } = true;
        public bool ActiveJumpRemember { get; set; } = true;
        /// <summary>
        /// Numeric values start at 0 and the remaining bools start false until something sets them.
        /// </summary>
        public float AirBoost { get; set; }
        public bool Blocking { get; set; }

        public float BiggerFallingVelocity { get; set; }
        public float RunningTime { get; set; }

        public bool CrouchActionEnabled { get; set; }

        public bool BackDamage { get; set; }

        public bool OnInvincibleTime { get; set; }

        /// <summary>
        /// Each getter returns its own constant literal, so repeated reads always compare equal and
        /// no two of these properties share a value.
        /// </summary>
        public string AttackSequenceKB => "AttackSequence";
        public string CoyoteTimeKB => "CoyoteTime";
        public string TimeToRememberJumpKB => "TimeToRememberJump";
        public string TimeToRememberDashKB => "TimeToRememberDash";
        public string TimeToRememberJumpDuringAttack => "TimeToRememberJumpDuringAttack";
        public string TimeToRememberDashDuringAttack => "TimeToRememberDashDuringAttack";
        public string TimeToRememberAttack => "TimeToRememberAttack";
        public string TimeToRememberShortSpell => "TimeToRememberShortSpell";
        public string TimeToRememberRangedSpell => "TimeToRememberRangedSpell";
        public string TimeToRememberDeflect => "TimeToRememberDeflect";
        public string SubWeaponCooldown => "SubWeaponCooldown";
        public string ShortSpellTimeKB => "ShortSpellTime";
        public string RangedSpellCooldown => "RangedSpellCooldown";
        public string RangedShootStrongCooldown => "RangedShootStrongCooldown";
        public string RangedShootCooldown => "RangedShootCooldown";
        public string DeltaTimeToThrowMeteors => "DeltaTimeToThrowMeteors";
        public string TimeToCorrectFlip => "TimeToCorrectFlip";

    }

}
