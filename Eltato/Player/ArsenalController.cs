/*
 * Keeps the player's equipped items in sync with the inventory and turns attack and special input
 * into player state changes and spawned projectiles. Init wires the class hitboxes, creates the
 * special-move controller and subscribes to arsenal-update and input events. Each arsenal update
 * reads every slot and applies equip effects on the status. It then refreshes the animator's
 * weapon and shield and the special-move commands. The Try methods choose a state from the stance,
 * the weapon class and the cooldown, stamina, mana and arrow checks, and every switch first
 * reports an attack to PlayerReference. Pivot setters place the weapon, shield and spell throw
 * points for the current state, and the spawn methods take projectiles from ObjectPool and give
 * them damage from PlayerStatus.
 */
using System;
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.ObjectPooling;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Projectiles;
using Eltato.UI.Gameplay;
using UnityEngine;
using Eltato.Player.States;
using Eltato.Effects;

namespace Eltato.Player
{
    /// <summary>
    /// Manages the player's arsenal, including weapons, armor, shields, and accessories.
    /// </summary>
    [Serializable]
    public partial class ArsenalController
    {
      /// <summary>
      /// ThrowSubWeapon picks one of these two points from the sub-weapon's AnimationType and uses
      /// both the point's position and its rotation.
      /// </summary>
      [SerializeField]         private Transform obliqueThrowPoint;
      [SerializeField]         private Transform frontThrowPoint;

      /// <summary>
      /// For the pivot transforms, only localPosition is read. SetWeaponPivot passes it to the
      /// animator, so these act as position markers for each state.
      /// </summary>
      [Space, Header("Primary Melee Weapon"), SerializeField]         private Transform standPrimaryPivotPoint;
      [SerializeField]         private Transform crouchPrimaryPivotPoint;
      [SerializeField]         private Transform airPrimaryPivotPoint;

      /// <summary>
      /// SetShieldPivot reads the standing and air secondary points to place the shield.
      /// </summary>
      [Space, Header("Secondary Weapon"), SerializeField]         private Transform standSecondaryPivotPoint;
      [SerializeField]         private Transform crouchSecondaryPivotPoint;
      [SerializeField]         private Transform airSecondaryPivotPoint;

      /// <summary>
      /// The strong-shot point is the only pivot that also comes with a rotation, which
      /// SetWeaponPivot applies from the physics settings.
      /// </summary>
      [Space, Header("RangeShot"), SerializeField]         private Transform standRangeShotPivotPoint;
      [SerializeField]         private Transform crouchRangeShotPivotPoint;
      [SerializeField]         private Transform airRangeShotPivotPoint;
      [SerializeField]         private Transform strongShootRangePivotPoint;

      /// <summary>
      /// SetSpellPivotPoint stores the whole Transform rather than a position, so SpawnSpell reads
      /// wherever the point is at spawn time.
      /// </summary>
      [Space, Header("Spell"), SerializeField]         private Transform standSpellPivotPoint;
      [SerializeField]         private Transform crouchSpellPivotPoint;
      [SerializeField]         private Transform airSpellPivotPoint;

      /// <summary>
      /// SpawnShortSpell spawns the short-spell hitbox at this point, whatever the stance.
      /// </summary>
      [Space, SerializeField]         private Transform shortSpellThrowPoint;

      [Space, Header("Special"), SerializeField]         private Transform specialMultipleArrowsPivotPoint;


      /// <summary>
      /// SpawnArrow parents a held arrow to this transform. Its rotation also orients spells and
      /// short spells.
      /// </summary>
      [SerializeField]         private Transform weaponPivot;
      [SerializeField]         private Shield shield;
      [SerializeField]         private SpikeShield shieldSpikes;
      [SerializeField]         private GameObject smallShieldCollider, largeShieldCollider;
      [SerializeField]         private PlayerCombatHitbox bodySpikesHitBox;
      [SerializeField]         private SpecialMovesEvents specialMovesEvents;
      [SerializeField]         private StayHitBox thrustSpecial;
      [SerializeField]         private MagicShieldComponent magicShieldComponent;

      /// <summary>
      /// One hitbox exists per class. Init maps them by WeaponClass, and WeaponClass.Range has no
      /// entry in that map.
      /// </summary>
      [CustomBox, SerializeField]         private EquippedHitbox lightHitBox;
      [CustomBox, SerializeField]         private EquippedHitbox heavyHitBox;
      [CustomBox, SerializeField]         private EquippedHitbox mageHitBox;
      [CustomBox, SerializeField]         private EquippedHitbox assassinHitBox;
      [CustomBox, SerializeField]         private EquippedHitbox scourgeHitBox;


      /// <summary>
      /// Built in Init. SetActiveHitBox indexes it with the current weapon's class.
      /// </summary>
      private Dictionary<WeaponClass, EquippedHitbox> hitboxes;

      /// <summary>
      /// The arrow currently nocked, or null when none is held. SpawnArrow reuses it, while
      /// ShootArrow and DispawnArrow release it and clear the field.
      /// </summary>
      private ArrowProjectile arrowInstance;



      /// <summary>
      /// Stays null until SetSpellPivotPoint runs with a matching state, so SpawnSpell needs that
      /// call first.
      /// </summary>
      private Transform spellThrowPoint;

      /// <summary>
      /// Each equipment field mirrors one inventory slot and is refreshed by UpdateArsenal through
      /// CheckEquippedItem. A field is null while its slot is empty or holds an item of another
      /// type.
      /// </summary>
      private WeaponItemData currentWeapon;
      private ShieldItemData currentShield;
      private SubWeaponItemData subWeapon;
      private ArrowItemData arrow;
      private ArmorItemData armor;
      private AccessoryItemData primaryAccesory, secondaryAccesory;
      private PotionItemData primaryPotion, secondaryPotion;

      /// <summary>
      /// Holds the last value passed to SetActiveHitBox.
      /// </summary>
      public HitBoxState HitBoxState { get; private set; }
      /// <summary>
      /// SpecialMove, CurrentClass and HasManaForMagic read currentWeapon without a null check, so
      /// they are valid only while a weapon is equipped.
      /// </summary>
      public SpecialMove SpecialMove => currentWeapon.SpecialMove;
      public SubWeaponItemData SubWeapon => subWeapon;
      public SpecialMovesEvents SpecialMovesEvents => specialMovesEvents;
      public StayHitBox ThrustSpecialHitBox => thrustSpecial;

      public MagicShieldComponent MagicShieldComponent => magicShieldComponent;
      public PlayerCombatHitbox BodySpikesHitBox => bodySpikesHitBox;
      public SpikeShield ShieldSpikes => shieldSpikes;
      public WeaponClass CurrentClass => currentWeapon.WeaponClass;
      /// <summary>
      /// Falls back to ShieldType.None when no shield is equipped.
      /// </summary>
      public ShieldType CurrentShieldClass => currentShield ? currentShield.ShieldType : ShieldType.None;
      public bool CanUseShield => Inventory.WeaponWithShield();

      public bool HasManaForMagic => Status.HasMana(currentWeapon.Magic.ManaCost);



      private PlayerController Controller { get; set; }
      private PlayerAnimator Animator => Controller.Animator;
      private PlayerUI UI => Controller.UI;
      private PlayerBlackboard Blackboard => Controller.Blackboard;
      private FacilitatorBuffer FacilitatorBuffer => Controller.FacilitatorBuffer;
      private PlayerState CurrentState => Controller.CurrentState;
      private PlayerInputs Input => Controller.Input;
      private InventoryController Inventory => Controller.Inventory;
      private PlayerStatus Status => Controller.Status;
      private ItemSettings ItemSettings => GameSettings.Item;
      /// <summary>
      /// Each action is enabled while its cooldown key is absent from the FacilitatorBuffer. A
      /// present key means the action is still cooling down.
      /// </summary>
      private bool SubWeaponEnabled => !FacilitatorBuffer.HasKey(Blackboard.SubWeaponCooldown);
      private bool RangedSpellEnabled => !FacilitatorBuffer.HasKey(Blackboard.RangedSpellCooldown);
      private bool RangedShotEnabled => !FacilitatorBuffer.HasKey(Blackboard.RangedShootCooldown);
      private bool RangedStrongShotEnabled => !FacilitatorBuffer.HasKey(Blackboard.RangedShootStrongCooldown);
      /// <summary>
      /// Both conditions are needed: an arrow item in the slot and a stock above zero in the
      /// inventory.
      /// </summary>
      private bool HaveArrow => arrow && (Inventory.GetQuantityOfItem(arrow) > 0);
      private bool HaveStamina => Status.HasStamina;
      private bool CanMageSecondary => RangedSpellEnabled && HasManaForMagic;
      /// <summary>
      /// The strong-shot cooldown is checked first. If that cooldown is active, CanShootArrow is
      /// never evaluated and no "no arrow" notice appears.
      /// </summary>
      private bool CanRangeSecondary => RangedStrongShotEnabled && CanShootArrow;
      /// <summary>
      /// This getter has a side effect. It notifies the UI only when the shot is off cooldown but
      /// no arrow is available, and it returns false silently while on cooldown.
      /// </summary>
      private bool CanShootArrow
      {
        get
        {
          if (RangedShotEnabled)
          {
            if (HaveArrow)
              return true;

            UI.NotifyNoArrow();
          }

          return false;
        }
      }

      /// <summary>
      /// This works the same way as CanShootArrow. The "no sub-weapon" notice shows only when the
      /// cooldown has expired and the slot is empty.
      /// </summary>
      private bool CanSubWeapon
      {
        get
        {
          if (SubWeaponEnabled)
          {
            if (subWeapon)
            {
              return true;
            }
            else
            {
              UI.NotifyNoSubWeapon();
            }
          }

          return false;
        }
      }

      /// <summary>
      /// Created in Init with OnExecuteSpecial as its callback. SetWeapon loads or clears its
      /// commands whenever the arsenal changes.
      /// </summary>
      private SpecialMoveController SpecialMoveController { get; set; }

      /// <summary>
      /// Controller must be assigned first because nearly every property resolves through it.
      /// SpecialMoveController must exist before UpdateArsenal, since SetWeapon calls it.
      /// </summary>
      public void Init(PlayerController playerController)
      {
        Controller = playerController;
        SpecialMoveController = new SpecialMoveController(OnExecuteSpecial, playerController.transform);

        hitboxes = new Dictionary<WeaponClass, EquippedHitbox>()
        {
          { WeaponClass.LightMelee, lightHitBox },
          { WeaponClass.HeavyMelee, heavyHitBox },
          { WeaponClass.Mage, mageHitBox },
          { WeaponClass.Assassin, assassinHitBox },
          { WeaponClass.Scourge, scourgeHitBox },
        };
        // Hitboxes receive a damage getter rather than a fixed value, so each hit uses the current
        // physical damage after stat or equipment changes.
        foreach (var hitbox in hitboxes.Values)
        {
          hitbox.SetDamageGetter(GetPhysicalDamage);
          hitbox.SetAttacker(playerController);
        }

        // The equipment fields start out null, so this first sync fires OnEquip for every item
        // already in a slot.
        UpdateArsenal();

        // Later inventory changes reach UpdateArsenal through this event. Destroy removes the
        // handler.
        PlayerReference.OnUpdateArsenal += UpdateArsenal;

        Input.OnSwitchBuildDown += OnSwitchBuild;
        Input.OnPrimaryPotionDown += OnPrimaryPotionDown;
        Input.OnSecondaryPotionDown += OnSecondaryPotionDown;
      }

      /// <summary>
      /// Called by SpecialMoveController when its command is entered. Three guards apply: the
      /// weapon must have a special move, the player must be in a ground state that is not already
      /// a special move, and there must be enough mana.
      /// </summary>
      private void OnExecuteSpecial()
      {
        if (SpecialMove == null)
          return;

        // For example, a jump state or a state already derived from SpecialMoveSPS makes the input
        // do nothing.
        if (!(CurrentState is GroundSPS state) || state is SpecialMoveSPS)
          return;

        if (!Status.HasMana(SpecialMove.ManaCost))
          return;

        // Runs only after all three guards pass, and before the state switch.
        Status.SpecialMove();

        // The cases match on the runtime type of the weapon's SpecialMove asset.
        switch (SpecialMove)
        {
          case MultipleAttacks:
            SwitchState<MultipleAttacksPS>();
            break;

          case ThrustSpecial:
            SwitchState<ImpalingDashPS>();
            break;

          case SpinAttack:
            SwitchState<SpinAttackPS>();
            break;

          case MagicShield:
            SwitchState<MagicShieldPS>();
            break;

          case MeteorStorm:
            SwitchState<MeteorStormSPS>();
            break;

          case UltimateBeam:
            SwitchState<UltimateBeamSPS>();
            break;

          case MultiplesArrows:
            SwitchState<MultipleArrowsPS>();
            break;
        }
      }

      /// <summary>
      /// Removes the arsenal-update handler and releases the special-move controller.
      /// </summary>
      public void Destroy()
      {
        PlayerReference.OnUpdateArsenal -= UpdateArsenal;

        SpecialMoveController.Destroy();
        SpecialMoveController = null;
      }

      /// <summary>
      /// Only HitBoxState.Attacking turns the hitbox on, and any other state turns it off. The
      /// hitbox used is the current weapon class's hitbox at the given index.
      /// </summary>
      public void SetActiveHitBox(HitBoxState state, int index = 0)
      {
        HitBoxState = state;
        bool active = state == HitBoxState.Attacking;
        hitboxes[currentWeapon.WeaponClass].SetActiveHitBox(active, index);
      }

      private void OnSwitchBuild()
      {
        // Switching builds is ignored while PlayerReference reports the player in combat.
        if (PlayerReference.PlayerInCombat)
          return;

        Inventory.SwitchBuild();
        Controller.SFX.SwitchWeapon();
      }

      private void OnPrimaryPotionDown()
      {
        // A potion needs both an equipped potion and a stock above zero. In that case it is drunk
        // first and one unit is then removed from the inventory.
        if (primaryPotion == null || Inventory.GetQuantityOfItem(primaryPotion) == 0)
        {
          UI.NotifyNoPrimaryPotion();
          return;
        }

        Status.DrinkPotion(primaryPotion);
        Inventory.RemoveItem(primaryPotion, 1);
      }

      /// <summary>
      /// This mirrors OnPrimaryPotionDown for the secondary potion slot.
      /// </summary>
      private void OnSecondaryPotionDown()
      {
        if (secondaryPotion == null || Inventory.GetQuantityOfItem(secondaryPotion) == 0)
        {
          UI.NotifyNoSecondaryPotion();
          return;
        }

        Status.DrinkPotion(secondaryPotion);
        Inventory.RemoveItem(secondaryPotion, 1);
      }

      private void SetWeapon()
      {
        // The shield is shown only if one is equipped and the inventory allows a shield with the
        // current weapon. Its sprites are set before it is made visible.
        bool showShield = currentShield && Inventory.WeaponWithShield();
        if (showShield)
        {
          Animator.SetShield(currentShield.GameSprite);
          Animator.SetShieldAutomation(currentShield.GameSprite, currentShield.SideShieldSprite, currentShield.BackShieldSprite);
        }
        Animator.ShowShield(showShield);

        // With no weapon, the animator's weapon is cleared and the special commands are removed,
        // so special input has nothing to trigger.
        if (currentWeapon == null)
        {
          Animator.SetCurrentWeapon(null, null, null);
          SpecialMoveController.RemoveCommands();
          return;
        }

        Animator.SetCurrentWeapon(currentWeapon.Animator, currentWeapon.BackWeaponSprite, currentWeapon.WeaponMaterial);
        // Commands are replaced on every refresh, so swapping weapons swaps special-move inputs as
        // well.
        if(currentWeapon.HasSpecialMove)
          SpecialMoveController.SetCommands(currentWeapon.SpecialMove.Commands);
        else
          SpecialMoveController.RemoveCommands();
      }

      /// <summary>
      /// Every slot is read before SetWeapon, because SetWeapon depends on both currentWeapon and
      /// currentShield being current.
      /// </summary>
      private void UpdateArsenal()
      {
        CheckEquippedItem(SlotType.Weapon, ref currentWeapon);
        CheckEquippedItem(SlotType.SubWeapon, ref subWeapon);
        CheckEquippedItem(SlotType.Arrow, ref arrow);
        CheckEquippedItem(SlotType.Armor, ref armor);
        CheckEquippedItem(SlotType.Shield, ref currentShield);
        CheckEquippedItem(SlotType.PrimaryAcessory, ref primaryAccesory);
        CheckEquippedItem(SlotType.SecondaryAcessory, ref secondaryAccesory);
        CheckEquippedItem(SlotType.PrimaryPotion, ref primaryPotion);
        CheckEquippedItem(SlotType.SecondaryPotion, ref secondaryPotion);

        SetWeapon();
      }

      /// <summary>
      /// Reads the slot's item into the field. An item taken off ends its equipment effects and
      /// one put on starts them.
      /// </summary>
      private void CheckEquippedItem<T>(SlotType slotType, ref T current) where T : EquipmentItemData
      {
        // The cast turns an item of another type into null, which counts as an empty slot.
        var equipped = Inventory.GetEquippedItem(slotType) as T;
        // Reference equality skips the re-equip when the same item is still in the slot, so its
        // effects are not applied twice.
        if (equipped == current)
          return;

        // The old item is unequipped before the new one is equipped. For example, swapping armor A
        // for armor B runs OnUnequip(A) and then OnEquip(B).
        Status.OnUnequip(current);
        Status.OnEquip(equipped);
        current = equipped;
      }

      #region Try Actions
      /// <summary>
      /// Each Try method returns true only when it has switched state, and false leaves the current
      /// state unchanged.
      /// </summary>
      public bool TryStandSubWeapon()
      {
        if (CanSubWeapon)
        {
          SwitchState<StandSubWeaponPS>();
          return true;
        }

        return false;
      }

      public bool TryStandPrimary()
      {
        if (!currentWeapon)
        {
          UI.NotifyNoWeapon();
          return false;
        }

        // A Range weapon needs CanShootArrow, which checks both the cooldown and the arrow stock.
        // Every other class goes straight to a melee attack with no resource check.
        if (currentWeapon.WeaponClass == WeaponClass.Range)
        {
          if (CanShootArrow)
          {
            SwitchState<StandRangeShootPS>();
            return true;
          }
        }
        else
        {
          SwitchState<StandMeleeAttackPS>();
          return true;
        }

        return false;
      }

      /// <summary>
      /// Maps the current class to its attack window from the player settings. Range, or any
      /// unlisted class, throws ArgumentOutOfRangeException, and a missing weapon fails earlier
      /// inside CurrentClass.
      /// </summary>
      public AttackWindow GetWindowFromWeaponClass()
      {
        var winSettings = GameSettings.Player.ActionWindow;
        AttackWindow window;
        switch (CurrentClass)
        {
          case WeaponClass.LightMelee:
            window = winSettings.LightWindows;
            break;
          case WeaponClass.HeavyMelee:
            window = winSettings.HeavyWindows;
            break;
          case WeaponClass.Mage:
            window = winSettings.MageWindows;
            break;
          case WeaponClass.Assassin:
            window = winSettings.AssassinWindows;
            break;
          case WeaponClass.Scourge:
            window = winSettings.ScourgeWindows;
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
        return window;
      }

      public bool TryStandSecondary()
      {
        // With no weapon equipped, the secondary action falls back to a stamina-gated block.
        if (currentWeapon == null)
        {
          if (HaveStamina)
          {
            SwitchState<StandBlockPS>();
            return true;
          }

          return false;
        }

        // Secondary actions depend on the class. Assassin deflects with stamina, Mage casts a
        // ranged spell when the cooldown is clear and mana is sufficient, Range fires a strong
        // shot, and every other class blocks with stamina.
        if (currentWeapon.WeaponClass == WeaponClass.Assassin)
        {
          if (HaveStamina)
          {
            SwitchState<StandDeflectionPS>();
            return true;
          }
        }
        else if (currentWeapon.WeaponClass == WeaponClass.Mage)
        {
          if (CanMageSecondary)
          {
            SwitchState<StandRangeSpellPS>();
            return true;
          }
        }
        else if (currentWeapon.WeaponClass == WeaponClass.Range)
        {
          if (CanRangeSecondary)
          {
            SwitchState<StandStrongShootPS>();
            return true;
          }
        }
        else
        {
          if (HaveStamina)
          {
            SwitchState<StandBlockPS>();
            return true;
          }
        }

        return false;
      }

      public bool TryAirSubWeapon()
      {
        if (CanSubWeapon)
        {
          // JumpPS selects the jump variant, and any other airborne state selects the falling
          // variant.
          if (CurrentState is JumpPS)
            SwitchState<JumpSubWeaponPS>();
          else
            SwitchState<FallingSubWeaponPS>();

          return true;
        }

        return false;
      }

      public bool TryAirPrimary()
      {
        if (!currentWeapon)
        {
          UI.NotifyNoWeapon();
          return false;
        }

        // This has the same class split as TryStandPrimary, but in the air. A ranged shot still
        // picks a jump or fall variant from the current state.
        if (currentWeapon.WeaponClass == WeaponClass.Range)
        {
          if (CanShootArrow)
          {
            if (CurrentState is JumpPS)
              SwitchState<AirRangeShootJumpPS>();
            else
              SwitchState<AirRangeShootFallPS>();

            return true;
          }
        }
        else
        {
          SwitchState<AirMeleeAttackPS>();
          return true;
        }

        return false;
      }

      public bool TryAirSecondary()
      {
        // This follows the same rules as TryStandSecondary, with jump and fall variants for most
        // branches.
        if (currentWeapon == null)
        {
          if (HaveStamina)
          {
            if (CurrentState is JumpPS)
              SwitchState<JumpBlockPS>();
            else
              SwitchState<FallingBlockPS>();

            return true;
          }

          return false;
        }

        if (currentWeapon.WeaponClass == WeaponClass.Assassin)
        {
          if (HaveStamina)
          {
            if (CurrentState is JumpPS)
              SwitchState<AirDeflectionJumpPS>();
            else
              SwitchState<AirDeflectionFallPS>();

            return true;
          }
        }
        else if (currentWeapon.WeaponClass == WeaponClass.Mage)
        {
          if (CanMageSecondary)
          {
            if (CurrentState is JumpPS)
              SwitchState<JumpRangeSpellPS>();
            else
              SwitchState<FallingRangeSpellPS>();

            return true;
          }
        }
        else if (currentWeapon.WeaponClass == WeaponClass.Range)
        {
          if (CanRangeSecondary)
          {
            // Unlike the other air actions, the strong shot has a single air state used for both
            // jumping and falling.
            SwitchState<AirStrongShootPS>();
            return true;
          }
        }
        else
        {
          if (HaveStamina)
          {
            if (CurrentState is JumpPS)
              SwitchState<JumpBlockPS>();
            else
              SwitchState<FallingBlockPS>();

            return true;
          }
        }

        return false;
      }

      public bool TryCrouchPrimary()
      {
        if (!currentWeapon)
        {
          UI.NotifyNoWeapon();
          return false;
        }

        if (currentWeapon.WeaponClass == WeaponClass.Range)
        {
          if (CanShootArrow)
          {
            SwitchState<CrouchRangeShootPS>();
            return true;
          }
        }
        else
        {
          SwitchState<CrouchMeleeAttackPS>();
          return true;
        }

        return false;
      }

      /// <summary>
      /// Assassin and Range reuse the standing deflection and strong-shoot states while crouched.
      /// Block and mage spell have their own crouch states.
      /// </summary>
      public bool TryCrouchSecondary()
      {
        if (currentWeapon == null)
        {
          if (HaveStamina)
          {
            SwitchState<CrouchBlockPS>();
            return true;
          }

          return false;
        }

        if (currentWeapon.WeaponClass == WeaponClass.Assassin)
        {
          if (HaveStamina)
          {
            SwitchState<StandDeflectionPS>();
            return true;
          }
        }
        else if (currentWeapon.WeaponClass == WeaponClass.Mage)
        {
          if (CanMageSecondary)
          {
            SwitchState<CrouchRangeSpellPS>();
            return true;
          }
        }
        else if (currentWeapon.WeaponClass == WeaponClass.Range)
        {
          if (CanRangeSecondary)
          {
            SwitchState<StandStrongShootPS>();
            return true;
          }
        }
        else
        {
          if (HaveStamina)
          {
            SwitchState<CrouchBlockPS>();
            return true;
          }
        }

        return false;
      }
      #endregion

      /// <summary>
      /// The rotation is reset to identity first, so only the strong-shot branch keeps a tilt. The
      /// specific shoot states are tested before the broad stance classes, so a state matching both
      /// gets the specific pivot. A state that matches no branch keeps its previous position.
      /// </summary>
      public void SetWeaponPivot(PlayerState playerState)
      {
        Animator.SetWeaponPivotRotation(Quaternion.identity);

        if (playerState is StandRangeShootPS)
        {
          Animator.SetWeaponPivotPosition(standRangeShotPivotPoint.localPosition);
        }
        else if (playerState is AirRangeShootJumpPS || playerState is AirRangeShootFallPS)
        {
          Animator.SetWeaponPivotPosition(airRangeShotPivotPoint.localPosition);
        }
        else if (playerState is CrouchRangeShootPS)
        {
          Animator.SetWeaponPivotPosition(crouchRangeShotPivotPoint.localPosition);
        }
        else if (playerState is StandStrongShootPS || playerState is AirStrongShootPS)
        {
          Animator.SetWeaponPivotPosition(strongShootRangePivotPoint.localPosition);
          Animator.SetWeaponPivotRotation(Quaternion.AngleAxis(GameSettings.Player.Physics.StrongShootRotationDegrees, Vector3.forward));
        }
        else if (playerState is MultipleArrowsPS)
        {
          Animator.SetWeaponPivotPosition(specialMultipleArrowsPivotPoint.localPosition);
        }
        else if (playerState is CrouchedSPS)
        {
          Animator.SetWeaponPivotPosition(crouchPrimaryPivotPoint.localPosition);
        }
        else if (playerState is AirSPS)
        {
          Animator.SetWeaponPivotPosition(airPrimaryPivotPoint.localPosition);
        }
        else if (playerState is GroundSPS)
        {
          Animator.SetWeaponPivotPosition(standPrimaryPivotPoint.localPosition);
        }
      }

      public void SetShieldPivot(PlayerState playerState)
      {
        // A crouched state leaves the shield pivot where it was.
        if (playerState is CrouchedSPS)
        {
          // DO NOT CHANGE TO CROUCHING - NO ANIMATION
        }
        else if (playerState is AirSPS)
        {
          Animator.SetShieldPivotPosition(airSecondaryPivotPoint.localPosition);
        }
        else if (playerState is GroundSPS || playerState is SlightInjuryPS || playerState is CriticalInjuryPS)
        {
          Animator.SetShieldPivotPosition(standSecondaryPivotPoint.localPosition);
        }
      }

      /// <summary>
      /// A state that matches no branch keeps the previously chosen throw point.
      /// </summary>
      public void SetSpellPivotPoint(PlayerState playerState)
      {
        if (playerState is CrouchedSPS)
        {
          spellThrowPoint = crouchSpellPivotPoint;
        }
        else if (playerState is AirSPS)
        {
          spellThrowPoint = airSpellPivotPoint;
        }
        else if (playerState is GroundSPS || playerState is SlightInjuryPS || playerState is CriticalInjuryPS)
        {
          spellThrowPoint = standSpellPivotPoint;
        }
      }

      public void SetActiveShield(bool active)
      {
        // Passes the current shield type along, which is None when no shield is equipped.
        shield.Active(active, CurrentShieldClass);
      }

      /// <summary>
      /// Expects a sub-weapon to be equipped; CanSubWeapon guards this before the throwing states
      /// are entered. Sub-weapon types other than the two throw kinds raise
      /// ArgumentOutOfRangeException.
      /// </summary>
      public void ThrowSubWeapon()
      {
        var subWeaponData = subWeapon;
        Transform throwPoint;
        switch (subWeaponData.AnimationType)
        {
          case SubWeaponType.ObliqueThrow:
            throwPoint = obliqueThrowPoint;
            break;
          case SubWeaponType.FrontThrow:
            throwPoint = frontThrowPoint;
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
        var bomb = ObjectPool.SpawnPooledObject<Projectile>(subWeaponData.Prefab, throwPoint.position, throwPoint.rotation);

        //TRAIL
        var trailGenerator = bomb.GetComponent<TrailGenerator>();
        if (trailGenerator)
        {
          trailGenerator.Init(subWeaponData.TrailData);
        }
        // The trail and lifetime are configured only when the pooled prefab carries those
        // components.
        if (bomb.TryGetComponent(out Lifetime lifetime))
        {
          lifetime.SetLifeTime(subWeaponData.MaximumLifetime);
        }
        bomb.SetGravityScale(subWeapon.GravityScale);
        bomb.SetAttacker(Controller);
        Status.AddProjectileEffects(bomb);

        // Damage is computed once for the shot. The getter set right after recomputes the same way
        // each time it is queried.
        bomb.Shoot(GetSubWeaponDamage(), subWeaponData.Velocity);
        bomb.SetDamageGetter(() => Status.GetDamage(subWeaponData.PlayerDamage, true));

        // One unit of the sub-weapon is consumed per throw.
        Inventory.RemoveItem(subWeaponData, 1);
      }

      public void SetShieldSpikesActive(bool value)
      {
        shieldSpikes.SetActive(value);
      }

      /// <summary>
      /// An arrow already held is reused without a stock check. Otherwise one is spawned parented
      /// to the weapon pivot, but it is not taken from the inventory until ShootArrow. The return
      /// value reports whether arrows are in stock.
      /// </summary>
      public bool SpawnArrow()
      {
        if (arrowInstance)
          return true;

        if (HaveArrow)
        {
          arrowInstance = ObjectPool.SpawnPooledObject<ArrowProjectile>(arrow.prefab, weaponPivot.position, weaponPivot.rotation, weaponPivot);
          arrowInstance.Init(ItemSettings.StuckArrowRandomRotationRange, ItemSettings.StuckArrowTimeToDispawn, ItemSettings.ArrowShootGravityScale);
          Status.AddProjectileEffects(arrowInstance);
        }

        return HaveArrow;
      }

      public void DispawnArrow()
      {
        // Sends the held arrow back to the pool, which lets SpawnArrow create a fresh one later.
        if (arrowInstance == null)
          return;

        arrowInstance.ReturnToPool();
        arrowInstance = null;
      }

      public void ShootArrow(bool strong = false)
      {
        // Spawns an arrow on demand and returns without shooting when none is available.
        if (arrowInstance == null)
        {
          if (!SpawnArrow())
            return;
        }

        Vector2 vel;
        if (strong)
        {
          // A strong shot keeps the configured speed but redirects it along the strong-shot angle.
          // For example, a velocity of (10, 0) at 45 degrees becomes about (7.07, 7.07).
          float velMag = GameSettings.Item.ArrowShootVelocity.magnitude;

          vel = Vector2FromAngle(GameSettings.Player.Physics.StrongShootRotationDegrees) * velMag; //DIAGONALANGLE
        }
        else
          vel = GameSettings.Item.ArrowShootVelocity;

        arrowInstance.SetAttacker(Controller);
        arrowInstance.PrepareToShoot();
        arrowInstance.Shoot(GetPhysicalDamage(), vel);
        // The arrow is released before one unit is removed from the inventory, so the next shot
        // spawns a new arrow.
        arrowInstance = null;
        Inventory.RemoveItem(arrow, 1);
      }

      /// <summary>
      /// Returns a unit vector for an angle in degrees. For example, 90 gives (0, 1) and 180 gives
      /// (-1, 0).
      /// </summary>
      public Vector2 Vector2FromAngle(float degAngle)
      {
        degAngle *= Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(degAngle), Mathf.Sin(degAngle));
      }

      /// <summary>
      /// Mana is spent before spawning. The spell appears at the stance's throw point, faces the
      /// weapon pivot's rotation, and lasts for the magic's Duration.
      /// </summary>
      public void SpawnSpell()
      {
        var magic = currentWeapon.Magic;

        Status.ConsumeMP(magic.ManaCost);

        var spell = ObjectPool.SpawnPooledObject<SpellProjectile>(
          magic.SpellProjectile, spellThrowPoint.transform.position, weaponPivot.rotation);

        spell.SetupLifetimeProjectile(magic.Duration);
        spell.SetAttacker(Controller);
        Status.AddProjectileEffects(spell);
        spell.Shoot(GetMagicDamage(), magic.Speed);
      }

      /// <summary>
      /// The visual effect and the damaging hitbox are spawned as two separate pooled objects. The
      /// hitbox gets a fixed damage value at spawn rather than a getter.
      /// </summary>
      public void SpawnShortSpell()
      {
        Status.ConsumeMP(currentWeapon.Magic.ManaCost);

        ObjectPool.SpawnPooledObject<Transform>(
          currentWeapon.Magic.ShortSpellVFX, weaponPivot.transform.position, weaponPivot.rotation);

        var spell = ObjectPool.SpawnPooledObject<HitBox>(
          currentWeapon.Magic.ShortSpell, shortSpellThrowPoint.transform.position, weaponPivot.rotation);

        spell.SetDamage(GetMagicDamage());
        spell.SetAttacker(Controller);
      }

      /// <summary>
      /// Every attack state switch notifies PlayerReference first, then asks the controller to
      /// change state.
      /// </summary>
      private void SwitchState<T>() where T : PlayerState
      {
        PlayerReference.PlayerAttack();
        Controller.SwitchState<T>();
      }

      /// <summary>
      /// Sub-weapon damage and item damage both go through Status.GetDamage but pass different
      /// flags.
      /// </summary>
      private Damage GetSubWeaponDamage() => Status.GetDamage(subWeapon.PlayerDamage, true);
      private Damage GetItemDamage(PlayerDamageData itemDamage) => Status.GetDamage(itemDamage, false);
      private Damage GetPhysicalDamage() => Status.GetPhysicalDamage();
      private Damage GetMagicDamage() => Status.GetMagicDamage();
      /// <summary>
      /// Special-move damage is computed through the status's weapon damage calculation for the
      /// given damage data.
      /// </summary>
      public Damage GetSpecialDamage(PlayerDamageData specialDamage) => Status.GetWeaponDamage(specialDamage);
  }
}
