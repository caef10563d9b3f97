/*
 * Holds the player's sound references and plays them on demand, most of them positioned at the
 * player's transform. Init must run before any play method. It stores the transform, maps each
 * melee weapon class to its three-hit sound set, and copies the male or female voice set into the
 * shared voice fields that the voice methods play. The level-up, notification, low-mana,
 * weapon-switch and stun-exit sounds pass null instead of a transform.
 */
using System;
using System.Collections.Generic;
using Eltato.Audio;
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player
{
    [Serializable]
    public class PlayerSFX
    {
        [SerializeField]
        private SoundReference maleDeath;

        [SerializeField]
        private SoundReference maleInjury;

        [SerializeField]
        private SoundReference maleMelee;

        [SerializeField]
        private SoundReference maleMagic;

        [SerializeField]
        private SoundReference maleStrongShoot;

        [SerializeField]
        private SoundReference maleDeflection;

        [SerializeField]
        private SoundReference maleSpecial;

        [SerializeField]
        private SoundReference maleSpecialShort;

        [SerializeField]
        private SoundReference femaleDeath;

        [SerializeField]
        private SoundReference femaleInjury;

        [SerializeField]
        private SoundReference femaleMelee;

        [SerializeField]
        private SoundReference femaleMagic;

        [SerializeField]
        private SoundReference femaleStrongShoot;

        [SerializeField]
        private SoundReference femaleDeflection;

        [SerializeField]
        private SoundReference femaleSpecial;

        [SerializeField]
        private SoundReference femaleSpecialShort;

        [SerializeField]
        private SoundReference damage;

        [SerializeField]
        private SoundReference jump;

        [SerializeField]
        private SoundReference doubleJump;

        [SerializeField]
        private SoundReference hyperJump;

        [SerializeField]
        private SoundReference landing;

        [SerializeField]
        private SoundReference groundDash;

        [SerializeField]
        private SoundReference airDash;

        [SerializeField]
        private SoundReference dodge;

        [SerializeField]
        private SoundReference rope;

        [SerializeField]
        private SoundReference levelUp;

        [SerializeField]
        private SoundReference switchWeapon;

        [SerializeField]
        private SoundReference noItemNotify;

        [SerializeField]
        private SoundReference lowMana;

        [SerializeField]
        private SoundReference leavingSpiderStun;

        [SerializeField]
        private SoundReference multiplAttacks;

        [SerializeField]
        private SoundReference multipleArrows;

        [SerializeField]
        private SoundReference spinAttackChains;

        /// <summary>
        /// Starts empty, so MeleeSFX before Init throws KeyNotFoundException. Init replaces it with
        /// one entry for each of five classes, and any other WeaponClass value still throws.
        /// </summary>
        private Dictionary<WeaponClass, MeleeAttackSFX> meleeAttackSFXs = new Dictionary<WeaponClass, MeleeAttackSFX>();

        [SerializeField]
        [CustomBox(false)]
        private MeleeAttackSFX lightMelee;

        [SerializeField]
        [CustomBox(false)]
        private MeleeAttackSFX heavyMelee;

        [SerializeField]
        [CustomBox(false)]
        private MeleeAttackSFX scourge;

        [SerializeField]
        [CustomBox(false)]
        private MeleeAttackSFX assassin;

        [SerializeField]
        [CustomBox(false)]
        private MeleeAttackSFX mage;

        /// <summary>
        /// Holds one sound per hit of a three-step melee combo, chosen by MeleeSFX's attackIndex of
        /// 0, 1 or 2.
        /// </summary>
        [Serializable]
        private struct MeleeAttackSFX
        {
            public SoundReference firstAttack;

            public SoundReference secondAttack;

            public SoundReference thirdAttack;
        }

        /// <summary>
        /// The emitter passed to PlaySound, which stays null until Init runs.
        /// </summary>
        private Transform transform;

        /// <summary>
        /// Init fills these voice fields from either the male or the female set, so switching the
        /// voice set takes another Init call.
        /// </summary>
        private SoundReference deathVoice;

        private SoundReference injuryVoice;

        private SoundReference attackVoice;

        private SoundReference strongShootVoice;

        private SoundReference deflectionVoice;

        private SoundReference specialVoice;

        private SoundReference specialVoiceShort;

        /// <summary>
        /// Rebuilds the melee map on each call. Because MeleeAttackSFX is a struct, the map holds
        /// copies of the five fields as they are at that moment.
        /// </summary>
        public void Init(Transform transform, bool male)
        {
            this.transform = transform;

            meleeAttackSFXs = new Dictionary<WeaponClass, MeleeAttackSFX>
            {
                {WeaponClass.LightMelee, lightMelee},
                {WeaponClass.HeavyMelee, heavyMelee},
                {WeaponClass.Scourge, scourge},
                {WeaponClass.Assassin, assassin},
                {WeaponClass.Mage, mage}
            };

            if (male)
            {
                deathVoice = maleDeath;
                attackVoice = maleMelee;
                injuryVoice = maleInjury;
                strongShootVoice = maleStrongShoot;
                deflectionVoice = maleDeflection;
                specialVoice = maleSpecial;
                specialVoiceShort = maleSpecialShort;
            }
            else
            {
                deathVoice = femaleDeath;
                attackVoice = femaleMelee;
                injuryVoice = femaleInjury;
                strongShootVoice = femaleStrongShoot;
                deflectionVoice = femaleDeflection;
                specialVoice = femaleSpecial;
                specialVoiceShort = femaleSpecialShort;
            }
        }

        /// <summary>
        /// Passes the given value to the global FMOD LPFmodulation parameter through AudioManager.
        /// </summary>
        public void SetGameOverLPF(float value)
        {
            AudioManager.SetGlobalParameter(GlobalFMODParameter.LPFmodulation, value, false);
        }

        public void Jump()
        {
            jump.PlaySound(transform);
        }

        public void DoubleJump()
        {
            doubleJump.PlaySound(transform);
        }

        public void HyperJump()
        {
            hyperJump.PlaySound(transform);
        }

        public void Landing()
        {
            landing.PlaySound(transform);
        }

        public void GroundDash()
        {
            groundDash.PlaySound(transform);
        }

        public void AirDash()
        {
            airDash.PlaySound(transform);
        }

        public void Dodge()
        {
            dodge.PlaySound(transform);
        }

        public void Rope()
        {
            rope.PlaySound(transform);
        }

        /// <summary>
        /// attackIndex picks the combo step: 0 is the first hit, 1 the second and 2 the third. Any
        /// other index throws ArgumentOutOfRangeException, and a class that is not in the map
        /// throws KeyNotFoundException.
        /// </summary>
        public void MeleeSFX(WeaponClass weaponClass, int attackIndex = 0)
        {
            switch (attackIndex)
            {
                case 0:
                    meleeAttackSFXs[weaponClass].firstAttack.PlaySound(transform);
                    break;
                case 1:
                    meleeAttackSFXs[weaponClass].secondAttack.PlaySound(transform);
                    break;
                case 2:
                    meleeAttackSFXs[weaponClass].thirdAttack.PlaySound(transform);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(attackIndex));
            }
        }

        public void MultipleArrows()
        {
            multipleArrows.PlaySound(transform);
        }

        public void MultipleAttacks()
        {
            multiplAttacks.PlaySound(transform);
        }

        public void SpinAttackChains()
        {
            spinAttackChains.PlaySound(transform);
        }

        /// <summary>
        /// Plays the generic damage sound together with the selected death voice. Injury pairs the
        /// same damage sound with the injury voice.
        /// </summary>
        public void Death()
        {
            damage.PlaySound(transform);
            deathVoice.PlaySound(transform);
        }

        public void Injury()
        {
            damage.PlaySound(transform);
            injuryVoice.PlaySound(transform);
        }

        public void AttackVoice()
        {
            attackVoice.PlaySound(transform);
        }

        public void Deflection()
        {
            deflectionVoice.PlaySound(transform);
        }

        public void StrongShoot()
        {
            strongShootVoice.PlaySound(transform);
        }

        public void SpecialVoice()
        {
            specialVoice.PlaySound(transform);
        }

        public void SpecialVoiceShort()
        {
            specialVoiceShort.PlaySound(transform);
        }

        public void LevelUp()
        {
            levelUp.PlaySound(null);
        }

        public void NoItemNotify()
        {
            noItemNotify.PlaySound(null);
        }

        public void LowMana()
        {
            lowMana.PlaySound(null);
        }

        public void SwitchWeapon()
        {
            switchWeapon.PlaySound(null);
        }

        public void LeavingSpiderStun()
        {
            leavingSpiderStun.PlaySound(null);
        }
    }
}
