/*
 * Tracks the player's HP, MP and stamina, regenerates them each update, reduces incoming damage by
 * defense and blocking, and builds outgoing damage with critical rolls. The stored values live in
 * the shared PlayerReference.Attributes, and every write through the private point properties also
 * pushes the new percentage to the UI. Effects from hits, potions and equipment share one
 * modifiers list: each is prepared with callbacks into this class, started, ticked in
 * UpdateEffects until its Update returns true, then ended and removed. Init must run first because
 * the Inventory, UI, VFX and Arsenal accessors read through the controller it stores, and Destroy
 * undoes the event subscriptions Init makes.
 */
using Eltato.Achievements;
using Eltato.Analytics;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Gameplay;
using Eltato.Inputs;
using Eltato.Player.References;
using Eltato.Projectiles;
using Eltato.SceneObjects;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;
using Eltato.SkillEffects;
using Eltato.UI.Gameplay;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Eltato.Player
{
    /// <summary>
    /// A plain serializable class rather than a component, so Unity calls none of its methods: the
    /// owner fills the serialized fields and drives it through Init, Update and Destroy.
    /// </summary>
    [Serializable]
    public class PlayerStatus
    {

        [SerializeField] private Transform popupPoint;
        [SerializeField] private GameEvent onGameOver;
        [SerializeField] private GameObject godMoveLabel;
        [SerializeField] private AchievementData highLevelAchievement;
        [SerializeField] private AchievementData specialMoveAchievement;

        private DebugInputs Inputs;
        /// <summary>
        /// Active effects from every source. Equipment and potion paths skip an instance that is
        /// already present, while hit effects replace any modifier of the same runtime type.
        /// </summary>
        private readonly List<SkillEffect> modifiers = new List<SkillEffect>();
        /// <summary>
        /// Fractional HP gathered between whole-point heals; with BonusHPRegen 2 and fixedDeltaTime
        /// 0.02 it grows by 0.04 per update, so one HP is healed every 25 calls.
        /// </summary>
        private float hpRegenerationStack;
        private bool isShielded;
        private PlayerController playerController;
        /// <summary>
        /// Set only through the SetHasSpikes callback handed to ImpactSpikes.
        /// </summary>
        private bool hasSpikes;

        public bool GodMode { get; private set; }
        /// <summary>
        /// Derived from HP, so any path that brings HP to zero or below, Kill included, makes this
        /// true.
        /// </summary>
        public bool Dead => Attributes.CurrentHP <= 0;
        public bool HasStamina => CurrentSP > 0f;
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so GodMode allows an air dash even with no item and no
        /// stamina.
        /// </summary>
        public bool AirDashAvailable => Inventory.HasAirDash && HasStamina || GodMode;
        public bool DoubleJumpAvailable => Inventory.HasDoubleJump || GodMode;
        public bool RopeAvailable => Inventory.HasRope || GodMode;
        public int SpikesPercentage { get; private set; }

        /// <summary>
        /// These setters do not clamp; callers such as AddHP clamp after writing, so the UI gets
        /// the overshooting value first and then the corrected one.
        /// </summary>
        private int CurrentHP
        {
            get => Attributes.CurrentHP;
            set
            {
                Attributes.CurrentHP = value;
                UI.UpdateHP(Attributes.HPPercentage);
            }
        }
        private float CurrentMP
        {
            get => Attributes.CurrentMP;
            set
            {
                Attributes.CurrentMP = value;
                UI.UpdateMP(Attributes.MPPercentage);
            }
        }
        private float CurrentSP
        {
            get => Attributes.CurrentSP;
            set
            {
                Attributes.CurrentSP = value;
                UI.UpdateSP(Attributes.SPPercentage);
            }
        }
        /// <summary>
        /// Lowering the shield always retracts spikes, but raising it does not extend them;
        /// ActivateSpikes(true) has to be called separately.
        /// </summary>
        public bool IsShielded
        {
            get => isShielded;
            set
            {
                isShielded = value;
                if (!value)
                {
                    ActivateSpikes(false);
                }
            }
        }

        private InventoryController Inventory => playerController.Inventory;
        private PlayerUI UI => playerController.UI;
        private PlayerVFX VFX => playerController.VFX;
        private PlayerStatusSettings Settings => GameSettings.Player.Status;
        private ArsenalController Arsenal => playerController.Arsenal;
        private PlayerAttributes Attributes => PlayerReference.Attributes;

        /// <summary>
        /// The controller is stored first because the UI and Inventory accessors read through it;
        /// attributes are recomputed from the inventory before RecoveryAllPoints reads the maxima.
        /// </summary>
        public void Init(PlayerController controller)
        {
            playerController = controller;

            Attributes.CalculateNextLevelXP();
            UI.UpdateXP();
            UI.UpdateLevel();
            UpdateAttributes();
            RecoveryAllPoints();

            Inputs = new DebugInputs(true);
            Inputs.OnGodModeDown += OnSwitchGodMode;
            Inputs.OnLevelUpDown += OnLevelUpDebug;

            SavePoint.OnRestSave += RecoveryAllPoints;
            PlayerReference.OnUpdateArsenal += UpdateAttributes;
            PlayerReference.OnGiveXP += AddXP;
            PlayerReference.OnLevelUp += OnLevelUP;
            PlayerReference.OnDrainMana += ConsumeMP;
        }

        /// <summary>
        /// Inputs is created only in Init, so Destroy needs Init to have run first.
        /// </summary>
        public void Destroy()
        {
            PlayerReference.Reset();

            SavePoint.OnRestSave -= RecoveryAllPoints;
            PlayerReference.OnUpdateArsenal -= UpdateAttributes;
            PlayerReference.OnGiveXP -= AddXP;
            PlayerReference.OnLevelUp -= OnLevelUP;
            PlayerReference.OnDrainMana -= ConsumeMP;

            Inputs.Dispose();
        }

        private void UpdateAttributes() => PlayerReference.Attributes.UpdateArsenal(Inventory);

        /// <summary>
        /// Regeneration scales by Time.fixedDeltaTime, so the rates assume one call per fixed step;
        /// effects are ticked after the points are refilled.
        /// </summary>
        public void Update()
        {
            UpdateHeath();
            UpdateMana();
            UpdateStamina();
            UpdateEffects();
        }

        /// <summary>
        /// Callback handed to Steal hit effects. Life and Mana also play a VFX while Stamina does
        /// not, and any other value throws.
        /// </summary>
        private void Steal(AttributePoints stealType, int amount)
        {
            switch (stealType)
            {
                case AttributePoints.Life:
                    AddHP(amount);
                    playerController.VFX.StealingHP(amount);
                    break;
                case AttributePoints.Mana:
                    AddMP(amount);
                    playerController.VFX.StealingMP(amount);
                    break;
                case AttributePoints.Stamina:
                    AddSP(amount);
                    break;
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only overflow is clamped; a negative amount can push HP below zero, and Dead then
        /// reports it.
        /// </summary>
        public void AddHP(int amount)
        {
            CurrentHP += amount;
            if (CurrentHP > Attributes.MaxHP)
            {
                CurrentHP = Attributes.MaxHP;
            }
        }
        public void AddMP(int amount)
        {
            CurrentMP += amount;
            if (CurrentMP > Attributes.MaxMP)
            {
                CurrentMP = Attributes.MaxMP;
            }
        }
        public void AddSP(int amount)
        {
            CurrentSP += amount;
            if (CurrentSP > Attributes.MaxSP)
            {
                CurrentSP = Attributes.MaxSP;
            }
        }
        public void AddMaxHP() => CurrentHP = Attributes.MaxHP;
        public void AddMaxMP() => CurrentMP = Attributes.MaxMP;
        public void AddMaxSP() => CurrentSP = Attributes.MaxSP;

        /// <summary>
        /// The notification gets the cost as a fraction of max MP, so a cost of 30 with 120 max MP
        /// passes 0.25.
        /// </summary>
        public bool HasMana(float amount, bool notify = true)
        {
            if (GodMode || amount <= CurrentMP)
            {
                return true;
            }

            if (notify)
            {
                UI.NotifyLowMana(amount / Attributes.MaxMP);
            }
            return false;
        }

        /// <summary>
        /// Nothing floors SP at zero here, so it can go negative; UpdateStamina then uses
        /// LowStaminaRegeneration until SP climbs back to zero.
        /// </summary>
        public void OnDashStart() => CurrentSP -= Settings.DashCost;
        public void OnDodgeStart() => CurrentSP -= Settings.DodgeCost;

        /// <summary>
        /// All or nothing: when the amount exceeds current MP nothing is spent and nothing is
        /// reported, and unlike HasMana, GodMode is not checked.
        /// </summary>
        public void ConsumeMP(float amount)
        {
            if (amount > CurrentMP) { return; }

            CurrentMP -= amount;
        }

        // Player take damge methods
        public void TakeDamage(Damage damage, bool showVFX = true, bool applyHitEffects = true)
        {
            // TakeHit equipment effects start before the damage lands. Listeners are then told,
            // and receiver hit effects are applied. The death check comes last, so effects
            // prepared on a killing blow are ended by the cleanup loop below.
            TriggerAllEquipmentSpecialEffect(EffectTrigger.TakeHit);
            ApplyDamage(damage);

            var damageInfo = new DamageInfo(damage, playerController);
            playerController.InvokeTakeDamage(damageInfo);

            if (applyHitEffects)
            {
                ApplyHitEffect(damageInfo, damageInfo.ReceiverEffects);
            }

            // HP is clamped to zero for the UI, and every modifier is ended and the list cleared
            // so no effect outlives the death.
            if (Dead)
            {
                CurrentHP = 0;
                playerController.Die();

                AnalyticsManager.PlayerDeath(damage.SenderName);

                foreach (var modifier in modifiers)
                {
                    modifier.End();
                }
                modifiers.Clear();
            }
        }

        private void ApplyDamage(Damage dmg)
        {
            // Defense gives diminishing reduction: a 50 damage hit with Defense 20 and
            // ArmorMultiplier 5 becomes round(50 × 100/200) = 25, and blocking with
            // HandBlockDamageTaken 40 takes it to 10. The floor of 1 means even a zero-value hit
            // costs one HP.
            var damageValue = Mathf.RoundToInt(dmg.Value * (100f / (100f + Attributes.Defense * Settings.ArmorMultiplier)));
            if (playerController.Blackboard.Blocking)
            {
                damageValue = Mathf.RoundToInt(damageValue * Settings.HandBlockDamageTaken / 100f);
            }
            if (damageValue <= 0)
            {
                damageValue = 1;
            }
            CurrentHP -= damageValue;

            // The popup shows the final value after the defense, blocking and minimum rules.
            GameplayController.GameplayReferences.PlayerDamagePopup(popupPoint.position, damageValue.ToString(), dmg.DamageType);
            GameplayController.GameplayReferences.AddTickDamageEffect(playerController.Center, dmg.DamageType);
        }

        /// <summary>
        /// The sender's hit effects go onto the player's own modifiers. DealtDamage equipment
        /// effects then start at most once while active, each prepared with this hit's info; only
        /// ChainLighting can be prepared that way, and any other type throws.
        /// </summary>
        public void OnDamageDealt(DamageInfo damageInfo)
        {
            ApplyHitEffect(damageInfo, damageInfo.SenderEffects);

            var effects = GetEffectsWithFlag(EffectTrigger.DealtDamage);

            effects.ForEach(effect =>
            {
                if (!modifiers.Contains(effect))
                {
                    PrepareEquipmentEffectWithDamageInfo(effect, damageInfo);
                    effect.Start();
                    modifiers.Add(effect);
                }
            });
        }

        /// <summary>
        /// An Immunity modifier matching the damage type skips TickDamage effects. Any active
        /// modifier of the same runtime type is ended and removed first, so a repeated hit
        /// refreshes an effect instead of stacking it.
        /// </summary>
        private void ApplyHitEffect(DamageInfo damageInfo, List<HitEffect> hitEffects)
        {
            foreach (var effect in hitEffects)
            {
                if (effect is TickDamage && CheckImmunity(damageInfo.Damage.DamageType)) { continue; }

                var modifier = modifiers.Where(x => x.GetType() == effect.GetType()).FirstOrDefault();
                if (modifier != null)
                {
                    modifier.End();
                    modifiers.Remove(modifier);
                }
                PrepareHitEffect(effect, damageInfo);
            }
        }

        /// <summary>
        /// GodMode pins SP at max, and regeneration pauses while blocking. With MaxSP 100, a rate
        /// of 0.5, bonus 1 and fixedDeltaTime 0.02, each call adds 1 SP.
        /// </summary>
        private void UpdateStamina()
        {
            if (GodMode)
            {
                CurrentSP = Attributes.MaxSP;
                return;
            }
            if (Dead || CurrentSP >= Attributes.MaxSP || playerController.Blackboard.Blocking) { return; }

            var regenerationPercentage = CurrentSP < 0 ? Settings.LowStaminaRegeneration : Settings.DefaultStaminaRegeneration;
            CurrentSP += Time.fixedDeltaTime * Attributes.MaxSP * regenerationPercentage * Attributes.BonusSPRegen;
            if (CurrentSP > Attributes.MaxSP)
            {
                CurrentSP = Attributes.MaxSP;
            }
        }
        /// <summary>
        /// At most one HP is healed per call. A tick reached at full HP is used up without healing,
        /// so nothing is banked, and GodMode is not checked here.
        /// </summary>
        private void UpdateHeath()
        {
            if (Dead) { return; }
            hpRegenerationStack += Time.fixedDeltaTime * Attributes.BonusHPRegen;
            if (hpRegenerationStack >= 1)
            {
                hpRegenerationStack--;
                if (CurrentHP < Attributes.MaxHP)
                {
                    CurrentHP++;
                }
            }
        }
        /// <summary>
        /// Same pattern as stamina, with no blocking pause and no low-mana rate.
        /// </summary>
        private void UpdateMana()
        {
            if (GodMode)
            {
                CurrentMP = Attributes.MaxMP;
                return;
            }
            if (Dead || CurrentMP >= Attributes.MaxMP) { return; }

            CurrentMP += Time.fixedDeltaTime * Attributes.MaxMP * Settings.DefaultManaRgeneration * Attributes.BonusMPRegen;
            if (CurrentMP > Attributes.MaxMP)
            {
                CurrentMP = Attributes.MaxMP;
            }
        }

        /// <summary>
        /// Whether this causes a level-up is left to Attributes.AddXP; OnLevelUP runs from the
        /// PlayerReference.OnLevelUp event.
        /// </summary>
        private void AddXP(int xp)
        {
            Attributes.AddXP(xp);
            UI.UpdateXP();
        }

        /// <summary>
        /// Levelling up refills all points and clears tick damage. The high-level achievement is
        /// completed on every level-up at or above the threshold, not just the first.
        /// </summary>
        private void OnLevelUP()
        {
            RecoveryAllPoints();
            UI.UpdateXP();
            UI.LevelUp();
            playerController.VFX.LevelUp();
            playerController.SFX.LevelUp();

            if (Attributes.Level >= GameSettings.General.HighLevel)
            {
                highLevelAchievement.Complete();
            }
        }

        public void SpecialMove() => specialMoveAchievement.Complete();

        public void ConsumeSP(int SP) => CurrentSP -= SP;
        /// <summary>
        /// Used after resting, after levelling up and at Init. It iterates a copy because it
        /// removes items, and only TickDamage modifiers are cleared, so equipment and potion
        /// effects keep running.
        /// </summary>
        public void RecoveryAllPoints()
        {
            CurrentHP = Attributes.MaxHP;
            CurrentMP = Attributes.MaxMP;
            CurrentSP = Attributes.MaxSP;

            foreach (var modifier in modifiers.ToList())
            {
                if (modifier is TickDamage)
                {
                    modifier.End();
                    modifiers.Remove(modifier);
                }
            }
        }

        /// <summary>
        /// Only sets HP; the death sequence in TakeDamage is not run from here.
        /// </summary>
        public void Kill() => CurrentHP = 0;
        public void GameOver() => onGameOver.Invoke();


        /// <summary>
        /// Guarded by reference, so triggering an effect that is already active does nothing, and
        /// removing one that is not active does nothing.
        /// </summary>
        private void AddEffect(EquipmentEffect effect)
        {
            if (!modifiers.Contains(effect))
            {
                PrepareEquipmentEffect(effect);
                effect.Start();
                modifiers.Add(effect);
            }
        }
        private void RemoveEffect(EquipmentEffect effect)
        {
            if (modifiers.Contains(effect))
            {
                effect.End();
                modifiers.Remove(effect);
            }
        }

        /// <summary>
        /// A modifier whose Update returns true has finished; the copy lets it be removed during
        /// the loop.
        /// </summary>
        private void UpdateEffects()
        {
            foreach (var modifier in modifiers.ToList())
            {
                if (modifier.Update())
                {
                    modifier.End();
                    modifiers.Remove(modifier);
                }
            }
        }

        /// <summary>
        /// Does nothing until an ImpactSpikes effect has set hasSpikes through its callback.
        /// </summary>
        public void ActivateSpikes(bool value)
        {
            if (hasSpikes)
            {
                Arsenal.SetShieldSpikesActive(value);
            }
        }
        private void SetHasSpikes(bool value) => hasSpikes = value;

        private bool CheckImmunity(DamageType damageType)
        {
            foreach (var effect in modifiers)
            {
                if (effect is Immunity immunity && immunity.Type == damageType)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Unity's bool conversion rejects both null and destroyed items. Only Equip-flagged
        /// effects start here, while other triggers start from their own events.
        /// </summary>
        public void OnEquip(EquipmentItemData equipment)
        {
            if (!equipment)
            {
                return;
            }

            foreach (var effect in equipment.EquipmentEffects)
            {
                if (effect.EffectTrigger.HasFlag(EffectTrigger.Equip))
                {
                    AddEffect(effect);
                }
            }
        }
        /// <summary>
        /// TakeHit effects started during TakeDamage are removed here as well, so they do not
        /// outlive the item.
        /// </summary>
        public void OnUnequip(EquipmentItemData equipment)
        {
            if (!equipment)
            {
                return;
            }

            foreach (var effect in equipment.EquipmentEffects)
            {
                if (effect.EffectTrigger.HasFlag(EffectTrigger.Equip) || effect.EffectTrigger.HasFlag(EffectTrigger.TakeHit))
                {
                    RemoveEffect(effect);
                }
            }
        }

        /// <summary>
        /// The first drink prepares and starts each effect. Drinking again while the same instance
        /// is active stacks RestorePoints or renews AttributeBooster rather than restarting it, and
        /// other types are ignored.
        /// </summary>
        public void DrinkPotion(PotionItemData potion)
        {
            foreach (var effect in potion.DrinkEffects)
            {
                if (!modifiers.Contains(effect))
                {
                    PreparePotionEffect(effect);
                    effect.Start();
                    modifiers.Add(effect);
                }
                else
                {
                    if (effect is RestorePoints restore)
                    {
                        restore.Stack();
                    }
                    else if (effect is AttributeBooster boost)
                    {
                        boost.Renew();
                    }
                }
            }
        }

        /// <summary>
        /// Both read effects from every item equipped at the moment of the call, flattened into one
        /// list.
        /// </summary>
        public void TriggerAllEquipmentSpecialEffect(EffectTrigger trigger) => GetEffectsWithFlag(trigger).ForEach(effect => AddEffect(effect));
        public void FinishAllEquipmentSpecialEffect(EffectTrigger trigger) => GetEffectsWithFlag(trigger).ForEach(effect => RemoveEffect(effect));

        private List<EquipmentEffect> GetEffectsWithFlag(EffectTrigger trigger) => Inventory.GetAllEquippedItems().SelectMany(e => e.EquipmentEffects).Where(e => e.EffectTrigger.HasFlag(trigger)).ToList();

        /// <summary>
        /// Trail damage is built without a critical roll.
        /// </summary>
        public void AddProjectileEffects(Projectile prefabInstance)
        {
            if (modifiers.FirstOrDefault(skill => skill is MagicTrail) is MagicTrail trail)
            {
                Damage damage = GetDamage(trail.PlayerDamageData, false);
                trail?.Setup(prefabInstance.transform, damage);
            }
        }

        /// <summary>
        /// TickDamage receives TakeDamage itself as its callback, so each tick runs the full damage
        /// path, including TakeHit triggers and death handling. The effect is added before Start is
        /// called.
        /// </summary>
        private void PrepareHitEffect(SkillEffect effect, DamageInfo damageInfo)
        {
            switch (effect)
            {
                case TickDamage td: td.Prepare(TakeDamage, damageInfo, UI.SetActiveDamageIcon); break;
                case Steal steal: steal.Prepare(damageInfo, PlayerReference.PlayerCenter, Steal); break;
            }
            modifiers.Add(effect);
            effect.Start();
        }

        private void PreparePotionEffect(PotionEffect effect)
        {
            switch (effect)
            {
                // Effects of other potion types are started without preparation.
                case RestorePoints restore: restore.Prepare(OnRestorePoint, VFX.VFXPoint); break;
                case AttributeBooster booster: booster.Prepare(VFX.VFXPoint); break;
            }
        }

        private void PrepareEquipmentEffectWithDamageInfo(EquipmentEffect effect, DamageInfo damageInfo)
        {
            switch (effect)
            {
                // Chain lightning damage comes from the weapon, so it gets a critical roll on each
                // hit.
                case ChainLighting cl: cl.Prepare(damageInfo, GetWeaponDamage); break;
                default: throw new NotImplementedException(effect.GetType().Name);
            }
        }

        private void PrepareEquipmentEffect(EquipmentEffect effect)
        {
            switch (effect)
            {
                // Equipment effects not matched here are started without preparation. Item-effect
                // damage skips critical rolls, while weapon damage rolls them.
                case MagicSaw magicSaw: magicSaw.Prepare(PlayerReference.PlayerPivot, GetItemEffectDamage); break;
                case SkyCutter cutter: cutter.Prepare(PlayerReference.PlayerPivot, GetWeaponDamage); break;
                case ImpactSpikes impact: impact.Prepare(SetHasSpikes, Arsenal.ShieldSpikes, GetItemEffectDamage); break;
                case BodySpike spikeEffect: spikeEffect.Prepare(Arsenal.BodySpikesHitBox, playerController.Physics.Transform, GetItemEffectDamage); break;
                case Invincibility invincibility: invincibility.Prepare(() => playerController.Physics.PlayerInvincibleLayer(), () => playerController.Physics.PlayerDefaultLayer()); break;
            }
        }

        /// <summary>
        /// Callback for RestorePoints; it goes through the clamped Add methods, and any other
        /// attribute value throws.
        /// </summary>
        private void OnRestorePoint(AttributePoints attributeType, int value)
        {
            switch (attributeType)
            {
                case AttributePoints.Life: AddHP(value); break;
                case AttributePoints.Mana: AddMP(value); break;
                case AttributePoints.Stamina: AddSP(value); break;
                default: throw new NotImplementedException(attributeType.ToString());
            }
        }

        /// <summary>
        /// Attribute-based damage plus a roll from the data's value range. The critical roll is
        /// optional here, whereas the weapon overloads always roll.
        /// </summary>
        public Damage GetDamage(PlayerDamageData playerDamage, bool canCritical)
        {
            var damageValue = Attributes.GetAttributeDamage(playerDamage) + playerDamage.DamageData.Value.RandomRange();
            bool critical = false;
            if (canCritical)
            {
                damageValue = CalculateCritical(damageValue, out critical);
            }
            return new Damage(playerDamage.DamageData, playerController, damageValue, critical);
        }
        public Damage GetWeaponDamage(PlayerDamageData playerDamage)
        {
            var weaponDamageValue = Inventory.GetWeaponDamage(playerDamage);
            return GetWeaponDamage(weaponDamageValue, playerDamage.DamageData);
        }
        public Damage GetPhysicalDamage()
        {
            var weaponDamageValue = Inventory.GetPhysicalDamage(out var damageData);
            return GetWeaponDamage(weaponDamageValue, damageData);
        }
        public Damage GetMagicDamage()
        {
            var weaponDamageValue = Inventory.GetMagicDamage(out var damageData);
            return GetWeaponDamage(weaponDamageValue, damageData);
        }
        public Damage GetItemEffectDamage(PlayerDamageData playerDamage) => GetDamage(playerDamage, false);

        /// <summary>
        /// The roll uses the weapon's own min–max range, and the result always passes through
        /// CalculateCritical.
        /// </summary>
        private Damage GetWeaponDamage(Vector2Int weaponDamageValue, DamageData damageData)
        {
            var damageValue = weaponDamageValue.RandomRange();
            int critValue = CalculateCritical(damageValue, out var critical);

            return new Damage(damageData, playerController, critValue, critical);
        }


        /// <summary>
        /// Chance is a percentage compared against a roll from 0 to 100. At 25 about a quarter of
        /// hits crit, and a crit of 40 with multiplier 1.5 gives 60. A chance of 0 or less never
        /// crits.
        /// </summary>
        private int CalculateCritical(int value, out bool critical)
        {
            int damage = value;
            critical = false;

            var chance = Attributes.TotalCriticalChance;
            if (chance > 0f)
            {
                critical = UnityEngine.Random.Range(0f, 100f) <= chance;
                if (critical)
                {
                    damage = Mathf.RoundToInt(damage * Settings.CriticalDamageMultiplier);
                }
            }

            return damage;
        }

        /// <summary>
        /// Toggles only when the platform settings allow it, and the label mirrors the new state.
        /// </summary>
        private void OnSwitchGodMode()
        {
            if (GameSettings.Platform.GodMode)
            {
                GodMode = !GodMode;
                godMoveLabel.SetActive(GodMode);
            }
        }
        /// <summary>
        /// Grants exactly the XP still needed, so one press reaches the next level.
        /// </summary>
        private void OnLevelUpDebug()
        {
            if (GameSettings.Platform.LevelUP)
            {
                AddXP(Attributes.NextLevelXP - Attributes.CurrentXP);
            }
        }
    }
}
