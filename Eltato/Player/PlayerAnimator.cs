/*
 * Plays the player's animations on a main Animator and on back, primary, secondary and cape
 * followers, and drives the weapon and shield sprites. Public play calls only record a requested
 * state through SetPlayRequest. LateUpdate then starts that state on every animator, and Update
 * follows it from NewRequest through LoadingRequest and PlayingRequest back to Standard, timing it
 * so PassedFrames can count elapsed animation frames. Blend values and pivot moves go to
 * UpdateDelayed holders and are applied in LateUpdate, with pivot changes held back while an
 * air/ground blend change is pending. Init sets the appearance controller, the body colours and
 * the shield subscription.
 */
using UnityEngine;
using System;
using Eltato.Data;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.Player {

    [Serializable]
    public class PlayerAnimator {

        /// <summary>
        /// Shows the request phase that Update and LateUpdate advance; Standard means no request is
        /// being tracked.
        /// </summary>
        public AnimatorState State => animatorState;

        /// <summary>
        /// Shader colour property names that Init writes on the body sprite's material.
        /// </summary>
        public const string SkinPrimaryColorName = "_Skin_Color_Primary";
        public const string SkinSecondaryColorName = "_Skin_Color_Secondary";
        public const string HairPrimaryColorName = "_Hair_Color_Primary";
        public const string HairSecondaryColorName = "_Hair_Color_Secondary";

        public string LightFirstAttack => light_FirstAttack;
        public string LightSecondAttack => light_SecondAttack;
        public string LightThirdAttack => light_ThirdAttack;
        public string HeavyFirstAttack => heavy_FirstAttack;
        public string HeavySecondAttack => heavy_SecondAttack;
        public string HeavyThirdAttack => heavy_ThirdAttack;
        
        /// <summary>
        /// These two are animator float parameter names, not states; SetFloat writes them to the
        /// main animator and the followers.
        /// </summary>
        [SerializeField] private string standAirBlend = "StandAirBlend";
        [SerializeField] private string speedMultiplier = "SpeedMultiplier";

        /// <summary>
        /// State names are serialized, so the Inspector can change them; LateUpdate sends the same
        /// name to the main animator and, through TryPlay, to the back, primary, secondary and cape
        /// animators.
        /// </summary>
        [SerializeField] private string idle = "Idle";

        [SerializeField] private string run_Start = "Run_Start";
        [SerializeField] private string run_Stop = "Run_Stop";

        [SerializeField] private string landing_Hard = "Landing_Hard";
        [SerializeField] private string landing_Soft = "Landing_Soft";

        [SerializeField] private string crouchStart = "Crouch_Start";
        [SerializeField] private string crouchStay = "Crouch";
        [SerializeField] private string crouchEnd = "Crouch_End";


        [SerializeField] private string air_Jump_Forward = "Air_Jump_Forward";
        [SerializeField] private string air_Jump_Up = "Air_Jump_Up";
        [SerializeField] private string air_Falling_Start = "Air_Falling_Start";

        [SerializeField] private string dodge = "Dodge";

        [SerializeField] private string dash_Start = "Dash_Start";
        [SerializeField] private string air_HyperJump = "Air_HyperJump";

        [SerializeField] private string rope_SwingBackward = "Rope_SwingBackward";
        [SerializeField] private string rope_SwingForward = "Rope_SwingForward";


        [SerializeField] private string injure = "Injure";
        [SerializeField] private string injure_back = "Injure_Back";
        [SerializeField] private string air_Injure = "Air_Injure";
        [SerializeField] private string air_Injure_back = "Air_Injure_Back";
        
        [SerializeField] private string spiderStun = "SpiderStun";
        [SerializeField] private string spiderStunShake = "SpiderStunShake";

        [SerializeField] private string death_Dying = "Death_Dying";
        [SerializeField] private string death_Dead = "Death_Dead";

        [SerializeField] private string light_FirstAttack = "Light_FirstAttack";
        [SerializeField] private string light_SecondAttack = "Light_SecondAttack";
        [SerializeField] private string light_ThirdAttack = "Light_ThirdAttack";
        [SerializeField] private string air_Light_Attack = "Blend Air_Light_Attack";
        [SerializeField] private string crouch_Light_Attack = "Crouch_Light_Attack";

        [SerializeField] private string heavy_FirstAttack = "Heavy_FirstAttack";
        [SerializeField] private string heavy_SecondAttack = "Heavy_SecondAttack";
        [SerializeField] private string heavy_ThirdAttack = "Heavy_ThirdAttack";
        [SerializeField] private string air_Heavy_Attack = "Blend Air_Heavy_Attack";
        [SerializeField] private string crouch_Heavy_Attack = "Crouch_Heavy_Attack";
        
        [SerializeField] private string block_Start = "Block_Start";
        [SerializeField] private string block = "Block";
        [SerializeField] private string block_Walk = "Block_Walk";
        [SerializeField] private string air_Block_Start = "Air_Block_Start";
        [SerializeField] private string air_Block = "Air_Block";
        [SerializeField] private string crouch_Block_Start = "Crouch_Block_Start";
        [SerializeField] private string crouch_Block = "Crouch_Block";

        [SerializeField] private string range_StrongShoot = "Range_StrongShoot";

        [SerializeField] private string range_Shoot = "Range_Shoot";
        [SerializeField] private string range_Charge = "Blend Range_Charge";

        [SerializeField] private string air_Range_Charge = "Blend Range_Charge";
        [SerializeField] private string air_Range_Shoot = "Air_Range_Shoot";

        [SerializeField] private string crouch_Range_Shoot = "Crouch_Range_Shoot";
        [SerializeField] private string crouch_Range_Charge = "Blend Range_Charge";

        [SerializeField] private string mage_ShortSpell = "Mage_ShortSpell";
        [SerializeField] private string mage_RangeSpell = "Mage_RangeSpell";
        [SerializeField] private string air_Mage_RangeSpell = "Air_Mage_RangeSpell";
        [SerializeField] private string crouch_Mage_RangeSpell = "Crouch_Mage_RangeSpell";

        [SerializeField] private string assassin_Deflect = "Assassin_Deflect";
        [SerializeField] private string air_Assassin_Deflect = "Air_Assassin_Deflect";

        [SerializeField] private string sub_ObliqueThrow = "Sub_ObliqueThrow";
        [SerializeField] private string air_Sub_ObliqueThrow = "Blend_Air_Sub_ObliqueThrow";
        [SerializeField] private string sub_FrontalThrow = "Sub_FrontalThrow";
        [SerializeField] private string air_Sub_FrontalThrow = "Blend_Air_Sub_FrontalThrow";

        [SerializeField] private string special_Summon = "Special_Summon";

        [SerializeField] private string special_Thrust = "Special_Thrust";
        [SerializeField] private string special_Spin = "Special_Spin";
        [SerializeField] private string special_Strike = "Special_Strike";
        [SerializeField] private string special_MultipleArrows = "Special_MultipleArrows";
        [SerializeField] private string special_Ultimate = "Special_Ultimate";

        /// <summary>
        /// States of backEffectsAnimator, played from the start whenever the back weapon sprite
        /// appears or disappears.
        /// </summary>
        [SerializeField] private string weaponBack_Scale = "WeaponBack_Scale";
        [SerializeField] private string weaponBack_Disable = "WeaponBack_Disable";
        
        [Header("Components")]
        [SerializeField] private Animator playerAnimator = default;
        [SerializeField] private Animator primaryAnimator = default;
        [SerializeField] private Animator secondaryAnimator = default;
        [SerializeField] private Animator backEffectsAnimator = default;
        [SerializeField] private Animator backAnimator = default;
        [SerializeField] private Animator capeAnimator = default;
        
        [Space]
        [SerializeField] private SpriteRenderer bodySprite = default;
        [SerializeField] private SpriteRenderer primarySprite = default;
        [SerializeField] private SpriteRenderer backSprite = default;
        [SerializeField] private SpriteRenderer secondarySprite = default;
        
        [Space]
        [SerializeField] private ShieldAutomation shieldAutomation = default;
        
        [Space]
        [SerializeField] private Transform weaponPivot = default;
        [SerializeField] private Transform shieldPivot = default;

        /// <summary>
        /// Phase of the current play request; Update and LateUpdate move it forward.
        /// </summary>
        private AnimatorState animatorState = default;

        /// <summary>
        /// Last requested state name; only this name is played, so a later request in the same
        /// frame replaces an earlier one.
        /// </summary>
        private string currentState = default;

        /// <summary>
        /// Seconds spent in PlayingRequest, reset to zero when the requested state is confirmed.
        /// </summary>
        private float timer = default;
        
        /// <summary>
        /// Cleared after the shield is forced to its front sprite, so SetShield ignores incoming
        /// sprites until the next Update sets it back.
        /// </summary>
        private bool setShieldEnabled = true;
        /// <summary>
        /// Last seen value of backSprite.enabled; CheckBackWeaponScale uses it so it reacts only to
        /// changes.
        /// </summary>
        private bool backWeaponWasEnabled = default;
        /// <summary>
        /// Set by each request; when true, the shield is sent to its front sprite once that request
        /// is confirmed.
        /// </summary>
        private bool setDefaultShieldPosition = default;

        /// <summary>
        /// Animation frames per second, used by PassedFrames to turn frame counts into seconds.
        /// </summary>
        private const float EltatoSamplesRate = 12f;

        /// <summary>
        /// Each holder receives an action through SetUpdate and runs it when LateUpdate calls its
        /// Update.
        /// </summary>
        private UpdateDelayed updateAirGroundBlend = new UpdateDelayed();
        private UpdateDelayed updateWeaponPivot = new UpdateDelayed();
        private UpdateDelayed updateWeaponRotation = new UpdateDelayed();
        private UpdateDelayed updateShieldPivot = new UpdateDelayed();

        /// <summary>
        /// Indexes the visual settings arrays with the player's chosen indices, so an index outside
        /// an array's range throws here. Each call adds another SetShield subscription to shield
        /// automation.
        /// </summary>
        public void Init(PlayerCharacteristicData visualData) {

            var gameSettings = GameSettings.Player.Visual;

            playerAnimator.runtimeAnimatorController = gameSettings.Appearences[visualData.appearenceIndex].gameplayAnimator;

            bodySprite.material.SetColor(SkinPrimaryColorName, gameSettings.SkinColors[visualData.skinIndex].primary);
            bodySprite.material.SetColor(SkinSecondaryColorName, gameSettings.SkinColors[visualData.skinIndex].secondary);
            bodySprite.material.SetColor(HairPrimaryColorName, gameSettings.HairColors[visualData.hairIndex].primary);
            bodySprite.material.SetColor(HairSecondaryColorName, gameSettings.HairColors[visualData.hairIndex].secondary);

            shieldAutomation.OnShieldSpriteChange += SetShield;

        }

        /// <summary>
        /// Like the other parameterless play methods, this only records the request. Nothing plays
        /// until the next LateUpdate, and the shield goes to its front sprite once the state
        /// starts.
        /// </summary>
        public void Idle() {

            SetPlayRequest(idle);

        }

        public void RunStart() {

            SetPlayRequest(run_Start);

        }

        public void JumpForward() {

            SetPlayRequest(air_Jump_Forward);

        }

        public void JumpUp() {

            SetPlayRequest(air_Jump_Up);

        }

        public void FallingStart() {

            SetPlayRequest(air_Falling_Start);

        }

        public void Dodge() {

            SetPlayRequest(dodge);

        }

        public void DashStart() {

            SetPlayRequest(dash_Start);

        }

        public void CrouchStart() {

            SetPlayRequest(crouchStart);

        }

        public void CrouchStay() {

            SetPlayRequest(crouchStay);

        }

        public void CrouchEnd() {

            SetPlayRequest(crouchEnd);

        }

        public void RunStop() {

            SetPlayRequest(run_Stop);

        }

        public void LandingHard() {

            SetPlayRequest(landing_Hard);

        }

        public void LandingSoft() {

            SetPlayRequest(landing_Soft);

        }

        public void AirInjure() {

            SetPlayRequest(air_Injure);

        }

        public void AirInjureBack() {

            SetPlayRequest(air_Injure_back);

        }

        public void Injure() {

            SetPlayRequest(injure);

        }

        public void InjureBack() {

            SetPlayRequest(injure_back);

        }

        public void SpiderStun() {
            
            SetPlayRequest(spiderStun);
            
        }

        public void SpiderStunShake() {

            SetPlayRequest(spiderStunShake);

        }

        public void Dead() {

            SetPlayRequest(death_Dead);

        }

        public void Dying() {

            SetPlayRequest(death_Dying);

        }

        public void HyperJump() {

            SetPlayRequest(air_HyperJump);

        }

        public void SwingBackward() {

            SetPlayRequest(rope_SwingBackward);

        }

        public void SwingForward() {

            SetPlayRequest(rope_SwingForward);

        }

        public void Deflection() {

            SetPlayRequest(assassin_Deflect);

        }

        public void AirDeflection() {

            SetPlayRequest(air_Assassin_Deflect);

        }

        public void StrongShoot() {

            SetPlayRequest(range_StrongShoot);

        }

        public void AirHeavyAttack() {

            SetPlayRequest(air_Heavy_Attack);

        }

        public void CrouchHeavyAttack() {

            SetPlayRequest(crouch_Heavy_Attack);

        }

        public void AirLightAttack() {

            SetPlayRequest(air_Light_Attack);

        }

        public void CrouchLightAttack() {

            SetPlayRequest(crouch_Light_Attack);

        }

        public void SpecialSummon() {

            SetPlayRequest(special_Summon);

        }

        public void SpecialMultipleAttacks() {

            SetPlayRequest(special_Strike);

        }

        public void SpecialMultipleArrows() {

            SetPlayRequest(special_MultipleArrows);

        }

        public void SpecialThrust() {

            SetPlayRequest(special_Thrust);

        }

        public void SpecialSpin() {

            SetPlayRequest(special_Spin);

        }

        public void SpecialStrike() {

            SetPlayRequest(special_Strike);

        }

        public void SpecialUltimate() {

            SetPlayRequest(special_Ultimate);

        }

        public void ShortSpell() {

            SetPlayRequest(mage_ShortSpell);

        }

        public void RangeSpell() {

            SetPlayRequest(mage_RangeSpell);

        }

        public void CrouchRangeSpell() {

            SetPlayRequest(crouch_Mage_RangeSpell);

        }

        public void AirRangeSpell() {

            SetPlayRequest(air_Mage_RangeSpell);

        }

        public void ChargeArrow() {

            SetPlayRequest(range_Charge);

        }

        public void ShootArrow() {

            SetPlayRequest(range_Shoot);

        }

        public void AirChargeArrow() {

            SetPlayRequest(air_Range_Charge);

        }

        public void AirShootArrow() {

            SetPlayRequest(air_Range_Shoot);

        }

        public void CrouchChargeArrow() {

            SetPlayRequest(crouch_Range_Charge);

        }

        public void CrouchShootArrow() {

            SetPlayRequest(crouch_Range_Shoot);

        }

        public void ObliqueThrow() {

            SetPlayRequest(sub_ObliqueThrow);

        }

        public void FrontThrow() {

            SetPlayRequest(sub_FrontalThrow);

        }

        public void AirObliqueThrow() {

            SetPlayRequest(air_Sub_ObliqueThrow);

        }

        public void AirFrontalThrow() {

            SetPlayRequest(air_Sub_FrontalThrow);

        }

        /// <summary>
        /// Block requests pass false, so the shield keeps the sprite chosen by shield automation
        /// instead of being forced to the front.
        /// </summary>
        public void BlockStart() {

            SetPlayRequest(block_Start, false);

        }

        public void Block() {

            SetPlayRequest(block, false);

        }

        public void BlockWalk() {

            SetPlayRequest(block_Walk, false);

        }

        public void AirBlockStart() {

            SetPlayRequest(air_Block_Start, false);

        }

        public void AirBlock() {

            SetPlayRequest(air_Block, false);

        }

        public void CrouchBlockStart() {

            SetPlayRequest(crouch_Block_Start, false);

        }

        public void CrouchBlock() {

            SetPlayRequest(crouch_Block, false);

        }

        /// <summary>
        /// Restarts the clip at normalized time 0 on layer 0, even if it is already playing.
        /// </summary>
        private void WeaponBackScale() {

            backEffectsAnimator.Play(weaponBack_Scale, 0, 0);

        }

        private void WeaponBackDisable() {

            backEffectsAnimator.Play(weaponBack_Disable, 0, 0);

        }

        /// <summary>
        /// Plays any state by name. If playerAnimator never reports that state, the request stays
        /// in LoadingRequest and PassedFrames keeps returning false until another request replaces
        /// it.
        /// </summary>
        public void Play(string playerState) {

            SetPlayRequest(playerState);

        }

        /// <summary>
        /// Deferred: the value lands in the next LateUpdate, and while it is pending that
        /// LateUpdate skips the pivot updates.
        /// </summary>
        public void SetAirGroundBlend(float value) {

            updateAirGroundBlend.SetUpdate(() => {

                SetFloat(standAirBlend, value);

            });

        }

        /// <summary>
        /// Applied at once, unlike the air/ground blend; this value also scales frame timing in
        /// PassedFrames.
        /// </summary>
        public void SetVelocityBlend(float value) {

            SetFloat(speedMultiplier, value);

        }

        /// <summary>
        /// Switches to currentState with a zero-length transition, so the clip starts over without
        /// blending; the request phase and timer are left unchanged.
        /// </summary>
        public void ResetPlayback() {

            playerAnimator.CrossFadeInFixedTime(currentState, 0);

        }

        /// <summary>
        /// Only stores the position; it reaches weaponPivot in a LateUpdate that has no pending
        /// air/ground blend.
        /// </summary>
        public void SetWeaponPivotPosition(Vector2 position) {

            updateWeaponPivot.SetUpdate(() => {

                weaponPivot.localPosition = position;

            });
            
        }

        public void SetWeaponPivotRotation(Quaternion rotation) {
            
            updateWeaponRotation.SetUpdate(() => {

                weaponPivot.localRotation = rotation;

            });

        }

        public void SetShieldPivotPosition(Vector2 position) {

            updateShieldPivot.SetUpdate(() => {

                shieldPivot.localPosition = position;

            });

        }

        /// <summary>
        /// A null material hides the back sprite, because SetActive uses Unity's object-to-bool
        /// conversion. With a material, the back copy shows the given sprite and its scale-in clip
        /// restarts. The primary sprite takes the material even when it is null.
        /// </summary>
        public void SetCurrentWeapon(AnimatorOverrideController animator, Sprite sprite, Material material) {

            primaryAnimator.runtimeAnimatorController = animator;
            primarySprite.material = material;

            if (material) {

                backSprite.sprite = sprite;
                backSprite.material = material;

                WeaponBackScale();

            }

            backSprite.gameObject.SetActive(material);

        }

        public void SetShieldAutomation(Sprite idleShield, Sprite frontShield, Sprite backShield) {

            shieldAutomation.SetShieldSprites(idleShield, frontShield, backShield);

        }

        /// <summary>
        /// Handler for shield automation sprite changes; it does nothing while setShieldEnabled is
        /// false.
        /// </summary>
        public void SetShield(Sprite sprite) {

            if (setShieldEnabled) {

                secondarySprite.sprite = sprite;

            }

        }

        /// <summary>
        /// Hides the shield by switching off rendering and leaves its sprite and GameObject as they
        /// are.
        /// </summary>
        public void ShowShield(bool active) {

            secondarySprite.forceRenderingOff = !active;

        }

        /// <summary>
        /// Tells whether the current request has run at least the given number of frames. With no
        /// request tracked it answers true, and before the state is confirmed it answers false.
        /// Otherwise one frame lasts (1/12) divided by animator speed times the speed multiplier.
        /// At speed 1 and multiplier 2 a frame is about 0.042 s, so 3 frames need timer above 0.125
        /// s. A multiplier of 0 makes the frame time infinite, so the answer is false.
        /// </summary>
        public bool PassedFrames(int frames) {

            if (animatorState == AnimatorState.Standard) {

                return true;

            }

            if (animatorState == AnimatorState.LoadingRequest) {

                return false;

            }

            var animatorFloat = playerAnimator.speed * playerAnimator.GetFloat(speedMultiplier);
            var animatorSampleRate = (1 / EltatoSamplesRate) / animatorFloat;

            return timer > frames * animatorSampleRate;

        }

        /// <summary>
        /// Moves a request from LoadingRequest to PlayingRequest once layer 0 reports the requested
        /// state. It then adds fixedDeltaTime until the clip length is reached or the animator
        /// leaves that state.
        /// </summary>
        public void Update() {

            // Re-enables SetShield at the start of every call, ending any block set by the
            // previous confirmation.
            setShieldEnabled = true;

            if (animatorState == AnimatorState.Standard) {

                return;

            }

            var stateInfo = playerAnimator.GetCurrentAnimatorStateInfo(0);
            var stateIsEqual = stateInfo.IsName(currentState);

            if (animatorState == AnimatorState.LoadingRequest) {

                if (stateIsEqual) {

                    animatorState = AnimatorState.PlayingRequest;
                    timer = 0;

                    // Runs once per request, at the moment the state is confirmed.
                    UpdateShieldSpritePosition();
                    
                }

            }

            else if (animatorState == AnimatorState.PlayingRequest) {

                // Adds fixedDeltaTime, so timer matches real time only when Update is called at
                // the fixed rate.
                timer += Time.fixedDeltaTime;

                // Leaving the state early also ends tracking, so an interrupted clip stops
                // counting for PassedFrames.
                if (timer >= stateInfo.length || !stateIsEqual) {

                    animatorState = AnimatorState.Standard;

                }

            }

        }

        /// <summary>
        /// Order matters: the back weapon check runs first, pivots move only when no blend change
        /// is pending, the blend is applied next, and only then does a new request start.
        /// </summary>
        public void LateUpdate() {
            
            CheckBackWeaponScale();

            if (!updateAirGroundBlend.HasUpdate) {

                UpdatePivots();

            }

            updateAirGroundBlend.Update();

            if (animatorState != AnimatorState.NewRequest) {

                return;

            }
            
            // Starting at normalized time 0 means that repeating the same request replays it from
            // the beginning.
            playerAnimator.Play(currentState, 0, 0);

            // Each follower gets the same state name through TryPlay.
            backAnimator.TryPlay(currentState);
            primaryAnimator.TryPlay(currentState);
            secondaryAnimator.TryPlay(currentState);
            capeAnimator.TryPlay(currentState);

            // From here, Update waits for the animator to report the state before it counts time.
            animatorState = AnimatorState.LoadingRequest;

        }

        private void UpdatePivots() {

            updateWeaponPivot.Update();
            updateWeaponRotation.Update();
            updateShieldPivot.Update();

        }

        private void UpdateShieldSpritePosition() {

            if (setDefaultShieldPosition) {

                shieldAutomation.OnSetShieldSpriteFront();
                setShieldEnabled = false;

                setDefaultShieldPosition = false;

            }

        }

        /// <summary>
        /// The latest call wins: state, phase and shield flag are all overwritten.
        /// </summary>
        private void SetPlayRequest(string state, bool defaultShieldPosition = true) {

            currentState = state;

            animatorState = AnimatorState.NewRequest;
            setDefaultShieldPosition = defaultShieldPosition;

        }

        /// <summary>
        /// capeAnimator gets no floats; only the main animator and the back, primary and secondary
        /// followers receive them.
        /// </summary>
        private void SetFloat(string blendKey, float value) {

            playerAnimator.SetFloat(blendKey, value);

            backAnimator.TrySetFloat(blendKey, value);
            primaryAnimator.TrySetFloat(blendKey, value);
            secondaryAnimator.TrySetFloat(blendKey, value);

        }

        /// <summary>
        /// Edge detection: backWeaponWasEnabled starts false, so the first LateUpdate with
        /// backSprite enabled plays the scale-in clip, and each later change plays the matching
        /// clip once.
        /// </summary>
        private void CheckBackWeaponScale() {

            if (backSprite.enabled != backWeaponWasEnabled) {

                backWeaponWasEnabled = backSprite.enabled;

                if (backSprite.enabled) {
                    
                    WeaponBackScale();

                }

                else {

                    WeaponBackDisable();

                }

            }

        }
    
    }

}
