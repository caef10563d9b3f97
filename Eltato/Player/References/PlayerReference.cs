/*
 * Static hub that gives other systems access to the active player: transform and data references
 * set by the Set methods, events raised through the Invoke-style methods, and three modifier
 * lists. The lists track which holders currently block input, reveal enemy life or reveal
 * corruption, and their Active state backs InputActive, ShowEnemyLife and CanSeeCorruption. The
 * two custom events forward their subscriptions to the matching lists' OnChangeState. Reset clears
 * the lists but leaves references and subscribers in place.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.References
{
    public static class PlayerReference
    {
        /// <summary>
        /// Subscribers are stored on InputBlocker's own event, not on this class, so they are
        /// notified by that list's state changes.
        /// </summary>
        public static event Action<bool> OnPlayerInputBlockSet
        {
            add
            {
                InputBlocker.OnChangeState += value;
            }
            remove
            {
                InputBlocker.OnChangeState -= value;
            }
        }
        
        public static event Action<bool> OnShowLife
        {
            add
            {
                EnemyHeathModifiers.OnChangeState += value;
            }
            remove
            {
                EnemyHeathModifiers.OnChangeState -= value;
            }
            
        }
        
        /// <summary>
        /// Each event starts with an empty handler so Invoke works with no subscribers attached.
        /// </summary>
        public static event Action OnUpdateBaseAttributes = () => { };

        public static event Action<ItemData> OnCollectItem = (i) => { };
        public static event Action<Collider2D> OnUpdateConfiner = (i) => { };
        public static event Action OnUpdateArsenal = () => { };
        public static event Action<int> OnGiveXP = (i) => { };
        public static event Action<int> OnAddGold = (i) => { };
        public static event Action<int> OnUpdateGold = (i) => { };
        public static event Action<float> OnDrainMana = (i) => { };
        public static event Action OnLevelUp = () => { };
        public static event Action<Vector2> OnPlayerAttack = (i) => { };

        public static event Action<Transform, Collider2D> OnAttachConnectedBody = (i, x) => { };

        /// <summary>
        /// These are null until SetReferences or SetPlayerReference has been called.
        /// </summary>
        public static PlayerAttributes Attributes { get; private set; }
        public static InventoryController Inventory { get; private set; }
        public static PlayerCharacteristicData PlayerCharacteristic { get; private set; }
        public static Transform IDamageableTransform { get; private set; }
        public static Transform PlayerPivot { get; private set; }
        public static Transform PlayerCenter { get; private set; }
        public static Transform PlayerCameraTarget { get; private set; }
        public static bool PlayerInCombat {get; private set;}
        /// <summary>
        /// Input counts as active only while no blocking modifier is held.
        /// </summary>
        public static bool InputActive => !InputBlocker.Active;
        public static bool ShowEnemyLife => EnemyHeathModifiers.Active;
        public static bool CanSeeCorruption => CorruptionModifiers.Active;

        private static ModifiersList<SkillEffect> EnemyHeathModifiers = new ModifiersList<SkillEffect>();
        private static ModifiersList<SkillEffect> CorruptionModifiers = new ModifiersList<SkillEffect>();
        private static ModifiersList<object> InputBlocker = new ModifiersList<object>();

        public static void SetPlayerReference(Transform playerPivot, Transform playerCenter, Transform playerCameraTarget)
        {
            PlayerPivot = playerPivot;
            PlayerCenter = playerCenter;
            PlayerCameraTarget = playerCameraTarget;
        }

        public static void SetCharacteristic(PlayerCharacteristicData playerCharacteristic)
        {
            PlayerCharacteristic = playerCharacteristic;
        }

        public static void SetReferences(Transform damageable, 
            PlayerAttributes playerAttributes, 
            PlayerCharacteristicData playerCharacteristic, 
            InventoryController playerInventory)
        {
            IDamageableTransform = damageable;
            Attributes = playerAttributes;
            // This overwrites any value given earlier through SetCharacteristic.
            PlayerCharacteristic = playerCharacteristic;
            Inventory = playerInventory;
        }

        public static void Reset()
        {
            InputBlocker.Clear();
            EnemyHeathModifiers.Clear();
            CorruptionModifiers.Clear();
        }

        public static void SetActivePlayerInput<T>(bool enable, T locker)
            where T : class
        {
            // The flag is inverted because the list holds blockers: disabling input is passed as
            // true for this locker.
            InputBlocker.HandleModifier(locker, !enable);
        }

        public static void ShowLife(SkillEffect skillEffect, bool active)
        {
            EnemyHeathModifiers.HandleModifier(skillEffect, active);
        }


        public static void ShowCorruption(SkillEffect skillEffect, bool active)
        {
            CorruptionModifiers.HandleModifier(skillEffect, active);
        }

        public static void DrainMana(float manaAmount)
        {
            OnDrainMana.Invoke(manaAmount);
        }

        public static void InvokeGiveXP(int experience)
        {
            OnGiveXP.Invoke(experience);
        }

        public static void SetPlayerInCombat(bool InCombat)
        {
            PlayerInCombat = InCombat;
        }

        public static void PlayerAttack()
        {
            // PlayerPivot must be set through SetPlayerReference before this is called, or the
            // position read fails.
            OnPlayerAttack.Invoke((Vector2)PlayerPivot.position);
        }

        public static void InvokeUpdateAttributes()
        {
            // PlayerAttributes raises this after spending, resetting or re-equipping, so listeners
            // can refresh derived stats.
            OnUpdateBaseAttributes.Invoke();
        }

        public static void InvokeUpdateArsenal()
        {
            OnUpdateArsenal.Invoke();
        }
        
        public static void InvokeAddGold(int gold)
        {
            OnAddGold.Invoke(gold);
        }

        public static void InvokeUpdateGold(int gold)
        {
            OnUpdateGold.Invoke(gold);
        }

        public static void InvokeLevelUp()
        {
            OnLevelUp.Invoke();
        }

        public static void InvokeCollectItem(ItemData item)
        {
            OnCollectItem.Invoke(item);
        }

        public static void UpdateConfiner(Collider2D bounds)
        {
            OnUpdateConfiner.Invoke(bounds);
        }

        public static void SetConnectedBody(Transform connectedBody, Collider2D playerCollider)
        {
            OnAttachConnectedBody.Invoke(connectedBody, playerCollider);
        }
    }
}
