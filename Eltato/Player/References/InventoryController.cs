/*
 * Keeps the player's items, gold and two switchable equipment builds, and derives stats and damage
 * from what is equipped. SetInventory must be called first: it stores the PlayerInventoryData, and
 * every other member reads or changes that object, either directly or through CurrentBuild, which
 * points at the active build. Items come in through AddItem, which sorts them into stacked or
 * single collections and then auto-fills empty equipment slots in both builds. When a consumable
 * stack is used up, it is cleared from every slot that holds it. Most changes end by raising
 * PlayerReference events such as InvokeUpdateArsenal so listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Achievements;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Player.References
{
    /// <summary>
    /// Because the class is serializable, the Inspector can assign the fields below while the live
    /// data comes later from SetInventory.
    /// </summary>
    [Serializable]
    public class InventoryController
    {
        /// <summary>
        /// These relic references are compared by identity against the owned relics, and each one
        /// unlocks an ability flag or raises a stock limit.
        /// </summary>
        [SerializeField] private RelicItemData airDashRelic;
        [SerializeField] private RelicItemData doubleJumpRelic;
        [SerializeField] private RelicItemData ropeRelic;
        [SerializeField] private RelicItemData fastTravelRelic;
        [SerializeField] private RelicItemData relicResetAttributes;
        [SerializeField] private RelicItemData relicForSubWeaponsLimit;
        [SerializeField] private RelicItemData relicForPotionsLimit;
        [SerializeField] private AccessoryItemData titanRing;
        [SerializeField] private SubWeaponItemData knife;
        /// <summary>
        /// Achievements are completed or advanced as side effects of AddItem and AddGold.
        /// </summary>
        [SerializeField] private AchievementData collectFastTravelAchievement;
        [SerializeField] private AchievementData collectAllNotesAchievement;
        [SerializeField] private AchievementData collectTitanRingAchievement;
        [SerializeField] private IntAchievementData highGoldIntAchievement;

        /// <summary>
        /// Upgrade ranks run from 1, the default that GetRank reports for an item with no entry, up
        /// to this value.
        /// </summary>
        public const int MaxRank = 5;
        /// <summary>
        /// Ability flags only report whether the matching relic is in the inventory's relic list.
        /// </summary>
        public bool HasAirDash => HasRelic(airDashRelic);
        public bool HasDoubleJump => HasRelic(doubleJumpRelic);
        public bool HasRope => HasRelic(ropeRelic);
        public bool HasFastTravel => HasRelic(fastTravelRelic);
        public bool HasResetAttributes => HasRelic(relicResetAttributes);
        public bool UsingPrimaryBuild => Inventory.UsingPrimaryBuild;
        public int Gold => Inventory.Gold;
        /// <summary>
        /// The keys of the consumable stacks are the stored consumables, and their counts live in
        /// the dictionary values.
        /// </summary>
        private IEnumerable<EquipmentItemData> StoredConsumables => Inventory.ConsumableItems.Keys;
        /// <summary>
        /// Equipment the player can pick from: consumables such as potions together with single
        /// combat items, filtered by GetEquipmentItems.
        /// </summary>
        private IEnumerable<EquipmentItemData> StoredEquipments => StoredConsumables.Concat(Inventory.CombatItems);
        /// <summary>
        /// Every item counted in stacks, consumables and craft materials alike, is used by
        /// GetQuantityOfItem to decide whether an item is present at all.
        /// </summary>
        private IEnumerable<ItemData> QuantityItems => StoredConsumables.Concat<ItemData>(Inventory.CraftItems.Keys);
        private ItemSettings Settings => GameSettings.Item;

        #region Build

        /// <summary>
        /// This holds no value until SetInventory runs, and almost every member dereferences it.
        /// </summary>
        private PlayerInventoryData Inventory { get; set; }
        /// <summary>
        /// This points at either PrimaryBuild or SecondaryBuild of the inventory, so the slot
        /// properties below write straight into the saved build.
        /// </summary>
        private PlayerBuildData CurrentBuild { get; set; }
        /// <summary>
        /// Each slot property forwards to the active build, so after SwitchBuild the same property
        /// reaches the other build's slot.
        /// </summary>
        private WeaponItemData Weapon { get => CurrentBuild.Weapon;  set => CurrentBuild.Weapon = value; }
        private SubWeaponItemData SubWeapon { get => CurrentBuild.SubWeapon;  set => CurrentBuild.SubWeapon = value; }
        private ArrowItemData Arrow { get => CurrentBuild.Arrow; set => CurrentBuild.Arrow = value; }
        private ArmorItemData Armor { get => CurrentBuild.Armor; set => CurrentBuild.Armor = value; }
        private ShieldItemData Shield { get => CurrentBuild.Shield; set => CurrentBuild.Shield = value; }
        private AccessoryItemData PrimaryAcessory { get => CurrentBuild.PrimaryAcessory; set => CurrentBuild.PrimaryAcessory = value; }
        private AccessoryItemData SecondaryAcessory { get => CurrentBuild.SecondaryAcessory; set => CurrentBuild.SecondaryAcessory = value; }
        private PotionItemData PrimaryPotion { get => CurrentBuild.PrimaryPotion; set => CurrentBuild.PrimaryPotion = value; }
        private PotionItemData SecondaryPotion { get => CurrentBuild.SecondaryPotion; set => CurrentBuild.SecondaryPotion = value; }
        /// <summary>
        /// The extra knife capacity is kept only on this controller, not in the inventory data;
        /// GetItemLimit adds it to the knife limit.
        /// </summary>
        private int BonusKnifes { get; set; }

        #endregion
        #region Inventory
        public PlayerInventoryData GetInventory() => Inventory;

        /// <summary>
        /// Binds the controller to saved data; the active build is chosen from UsingPrimaryBuild.
        /// </summary>
        public void SetInventory(PlayerInventoryData inventory)
        {
            Inventory = inventory;
            CurrentBuild = inventory.UsingPrimaryBuild ? inventory.PrimaryBuild : inventory.SecondaryBuild;
            // If a loaded build pairs a shield with a weapon class that cannot use one, the shield
            // is dropped so that state cannot remain.
            if (!WeaponWithShield())
                Shield = null;
        }

        public bool WeaponWithShield() => IsClassWithShield(Weapon);

        /// <summary>
        /// Only light melee, heavy melee and mage weapons may carry a shield, and any other class
        /// returns false.
        /// </summary>
        public bool IsClassWithShield(WeaponItemData weapon)
        {
            // With no weapon in the slot a shield is allowed, so an empty build can still receive
            // one.
            if (weapon == null)
                return true;

            switch (weapon.WeaponClass)
            {
                case WeaponClass.LightMelee:
                case WeaponClass.HeavyMelee:
                case WeaponClass.Mage:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Increases gold and notifies listeners. The amount is not checked, so the caller decides
        /// what values are passed.
        /// </summary>
        public void AddGold(int gold)
        {
            Inventory.Gold += gold;

            // The gold achievement gets both the amount gained and the new total, so it can track
            // a running sum as well as a peak balance.
            this.highGoldIntAchievement.AddAmount(gold);

            this.highGoldIntAchievement.CheckAmount(Inventory.Gold);

            PlayerReference.InvokeAddGold(gold);
            PlayerReference.InvokeUpdateGold(Inventory.Gold);;
        }

        /// <summary>
        /// Takes gold only when the balance covers it. For example, with 50 gold, removing 60
        /// returns false and leaves 50, while removing 50 leaves 0 and returns true.
        /// </summary>
        public bool RemoveGold(int gold)
        {
            if (Inventory.Gold - gold >= 0)
            {
                Inventory.Gold -= gold;
                PlayerReference.InvokeUpdateGold(Inventory.Gold);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts the item by its runtime type into the matching store and returns whether the
        /// inventory changed; a null item is logged and rejected.
        /// </summary>
        public bool AddItem(ItemData itemData, int quantity = 1)
        {
            if (itemData == null)
            {
                Debug.LogError($"Null item");
                return false;
            }
            // A rank entry of 1 is created on first pickup, before the add is attempted, so it
            // exists even when the add below returns false. UpgradeRank relies on this entry
            // existing.
            if (itemData is IRefinable && !Inventory.RefinableItemsRank.ContainsKeyItem(itemData))
                Inventory.RefinableItemsRank.Add(itemData, 1);

            bool canAdd;

            // Stackable items are checked first, so an item that is both quantifiable and a combat
            // item is handled as a stack.
            if(itemData is IQuantifiable quantifiable)
            {
                canAdd = AddQuantifiableItem(quantifiable, quantity);
                if(canAdd)
                {
                    // Only consumables can be auto-equipped here; craft materials just increase
                    // their count.
                    if(itemData is ConsumableItemData stockable)
                        CheckNewItemForEquip(stockable);
                }
            }
            else if(itemData is RelicItemData relic)
            {
                // A relic already owned makes the add return false, but the fast travel
                // achievement is still completed below.
                canAdd = AddSingleItem(Inventory.RelicItems, relic);
                if (relic == fastTravelRelic)
                    collectFastTravelAchievement.Complete();
            }
            else if (itemData is CombatItemData combatItem)
            {
                canAdd = AddSingleItem(Inventory.CombatItems, combatItem);
                if(canAdd)
                    CheckNewItemForEquip(combatItem);
                    
                // The titan ring achievement completes on any pickup of that ring, even a
                // duplicate that was not added.
                if (combatItem == titanRing)
                    collectTitanRingAchievement.Complete();
            }
            else if (itemData is NoteItemData noteItem)
            {
                canAdd = AddSingleItem(Inventory.NoteItems, noteItem);
                // The note achievement fires once the stored note count reaches the configured
                // total, and it is checked on every note pickup.
                if (Inventory.NoteItems.Count >= GameSettings.General.NotesCount)
                    collectAllNotesAchievement.Complete();
            }
            else if (itemData is OrbItemData orb)
            {
                // An orb is not kept: it raises the maximum of its points for good.
                PlayerReference.Attributes.AddOrb(orb.OrbType);
                // The orb always counts as collected, so the collect and arsenal events fire for
                // it.
                canAdd = true;
            }
            else 
            {
                // Any item type without a branch above stops here with an exception instead of
                // being silently dropped.
                throw new NotImplementedException();
            }

            // The collect and arsenal events are raised only when something was actually stored or
            // applied.
            if (canAdd)
            {
                PlayerReference.InvokeCollectItem(itemData);
                PlayerReference.InvokeUpdateArsenal();
            }
            return canAdd;
        }

        /// <summary>
        /// Adds the item only when the list does not already hold it according to ContainsItem,
        /// which keeps single items unique.
        /// </summary>
        private bool AddSingleItem<T>(List<T> mylist, T item) where T : ItemData
        {
            if (mylist.ContainsItem(item))
                return false;

            mylist.Add(item);
            return true;
        }

        /// <summary>
        /// Only consumables and craft materials can be removed. Other types change nothing, but the
        /// arsenal event is still raised.
        /// </summary>
        public void RemoveItem(ItemData item, int amount = 1)
        {
            //QUANTITY ITEM
            if (item is ConsumableItemData stockable)
                RemoveQuantifiableItem(Inventory.ConsumableItems, stockable, amount);
            else if(item is CraftItemData crafting)
                RemoveQuantifiableItem(Inventory.CraftItems, crafting, amount);

            PlayerReference.InvokeUpdateArsenal();
        }

        public bool HasRelic(RelicItemData relic) => Inventory.RelicItems.ContainsItem(relic);

        /// <summary>
        /// An ingredient list that is empty passes, because All is true for no elements. A missing
        /// craft item counts as quantity 0.
        /// </summary>
        public bool HasIngredients(IEnumerable<CraftIngredient> craftIngredients)
            => craftIngredients.All(ingredient => GetQuantityOfItem(ingredient.craftItem) >= ingredient.quantity);

        #endregion

        #region Stats
        /// <summary>
        /// Sums one base attribute over the equipped weapon, armor, shield and both accessories.
        /// Sub weapons, arrows and potions never add to it.
        /// </summary>
        public int GetBaseAttributeBonus(BaseAttribute attribute)
        {
            var combatItems = GetCombatEquippedCombatItems();
            int value;

            switch (attribute)
            {
                case BaseAttribute.Vitality:
                    value = combatItems.Select(i => i.Vitality).Sum();
                    break;
                case BaseAttribute.Strength:
                    value = combatItems.Select(i => i.Strength).Sum();
                    break;
                case BaseAttribute.Dexterity:
                    value = combatItems.Select(i => i.Dexterity).Sum();
                    break;
                case BaseAttribute.Wisdom:
                    value = combatItems.Select(i => i.Wisdom).Sum();
                    break;
                default:
                    throw new NotImplementedException();
            }
            return value;
        }

        /// <summary>
        /// Critical chance is the plain sum of the equipped combat items' values, with no cap
        /// applied here.
        /// </summary>
        public float GetCriticalChance() => GetCombatEquippedCombatItems().Select(i => i.CriticalChance).Sum();

        /// <summary>
        /// Builds a new list on each call from the active build's combat slots.
        /// </summary>
        private List<CombatItemData> GetCombatEquippedCombatItems()
        {
            var combatItems = new List<CombatItemData>();
            combatItems.Add(Weapon);
            combatItems.Add(Armor);
            combatItems.Add(Shield);
            combatItems.Add(PrimaryAcessory);
            combatItems.Add(SecondaryAcessory);

            // Empty slots are removed so the callers can read fields without null checks.
            combatItems.RemoveAll((i) => i == null);

            return combatItems;
        }

        /// <summary>
        /// Total armor is the armor item plus the shield, each with its rank bonus; the implicit
        /// bool test skips an empty slot.
        /// </summary>
        public int GetArmor()
        {
            var armor = 0;
            if (Armor)
                armor += GetItemArmor(Armor);
            if (Shield)
                armor += GetItemArmor(Shield);
            return armor;
        }

        /// <summary>
        /// The item's base armor plus the rank bonus. For example, rank 3 adds ArmorUpgrade[1] and
        /// rank 1 adds nothing.
        /// </summary>
        public int GetItemArmor(DefenseItemData item)
            => item.Armor + GetUpgrade(Settings.ArmorUpgrade, GetRank(item));

        #endregion

        #region Arsenal
        /// <summary>
        /// Returns a new list with combat items, then notes, then relics. Changing it does not
        /// change the inventory lists.
        /// </summary>
        public List<ItemData> GetAllSingleItem()
        {
            return new List<ItemData>()
                .Concat(Inventory.CombatItems)
                .Concat(Inventory.NoteItems)
                .Concat(Inventory.RelicItems)
                .ToList();
        }

        public List<NoteItemData> GetAllNotes() => Inventory.NoteItems;

        public Dictionary<CraftItemData, int> GetAllCraftItems() => Inventory.CraftItems;

        public List<RelicItemData> GetAllRelics() => Inventory.RelicItems;

        #endregion
        #region Build

        /// <summary>
        /// Flips the active build and re-points CurrentBuild, so all slot properties now act on the
        /// other build.
        /// </summary>
        public void SwitchBuild()
        {
            Inventory.UsingPrimaryBuild = !Inventory.UsingPrimaryBuild;
            CurrentBuild = Inventory.UsingPrimaryBuild ? Inventory.PrimaryBuild : Inventory.SecondaryBuild;
            PlayerReference.InvokeUpdateArsenal();
        }

        /// <summary>
        /// Lists every filled slot of the active build in slot order, with empty slots dropped.
        /// </summary>
        public List<EquipmentItemData> GetAllEquippedItems()
        {
            var items = new List<EquipmentItemData>();
            items.Add(Weapon);
            items.Add(SubWeapon);
            items.Add(Arrow);
            items.Add(Armor);
            items.Add(Shield);
            items.Add(PrimaryAcessory);
            items.Add(SecondaryAcessory);
            items.Add(PrimaryPotion);
            items.Add(SecondaryPotion);

            items.RemoveAll(item => item == null);

            return items;
        }

        /// <summary>
        /// Maps a slot type to the active build's item in that slot; the result can be null for an
        /// empty slot.
        /// </summary>
        public EquipmentItemData GetEquippedItem(SlotType slotType)
        {
            switch (slotType)
            {
                case SlotType.Weapon:
                    return Weapon;
                case SlotType.SubWeapon:
                    return SubWeapon;
                case SlotType.Arrow:
                    return Arrow;
                case SlotType.Armor:
                    return Armor;
                case SlotType.Shield:
                    return Shield;
                case SlotType.PrimaryAcessory:
                    return PrimaryAcessory;
                case SlotType.SecondaryAcessory:
                    return SecondaryAcessory;
                case SlotType.PrimaryPotion:
                    return PrimaryPotion;
                case SlotType.SecondaryPotion:
                    return SecondaryPotion;
                default:
                    throw new NotImplementedException(slotType.ToString());
            }
        }

        /// <summary>
        /// Builds a new list of stored consumables and combat items whose equipment type matches.
        /// </summary>
        public List<EquipmentItemData> GetEquipmentItems(EquipmentType equipmentType)
        {
            return StoredEquipments.Where(i => i.EquipmentType == equipmentType).ToList();
        }

        /// <summary>
        /// Writes into the active build's slot. The as-casts turn an item of the wrong type, or
        /// null, into an empty slot.
        /// </summary>
        public void SetEquippedItem(EquipmentItemData equipment, SlotType slotType)
        {
            switch (slotType)
            {
                case SlotType.Weapon:
                    // A new weapon whose class cannot take a shield removes the current shield
                    // right away.
                    Weapon = equipment as WeaponItemData;
                    if (!WeaponWithShield())
                        Shield = null;
                    break;
                case SlotType.SubWeapon:
                    SubWeapon = equipment as SubWeaponItemData;
                    break;
                case SlotType.Arrow:
                    Arrow = equipment as ArrowItemData;
                    break;
                case SlotType.Armor:
                    Armor = equipment as ArmorItemData;
                    break;
                case SlotType.Shield:
                    Shield = equipment as ShieldItemData;
                    break;
                // The two accessory slots swap instead of holding the same item. With A in primary
                // and B in secondary, equipping B as primary leaves B in primary and A in
                // secondary. Clearing with null does not swap. The potion slots below follow the
                // same rule.
                case SlotType.PrimaryAcessory:
                    {
                        var newAcessory = equipment as AccessoryItemData;
                        if (newAcessory == SecondaryAcessory && newAcessory != null)
                            SecondaryAcessory = PrimaryAcessory;
                        PrimaryAcessory = newAcessory;
                    }
                    break;
                case SlotType.SecondaryAcessory:
                    {
                        var newAcessory = equipment as AccessoryItemData;
                        if (newAcessory == PrimaryAcessory && newAcessory != null)
                            PrimaryAcessory = SecondaryAcessory;
                        SecondaryAcessory = newAcessory;
                    }
                    break;
                case SlotType.PrimaryPotion:
                    {
                        var newPotion = equipment as PotionItemData;
                        if (newPotion == SecondaryPotion && newPotion != null)
                            SecondaryPotion = PrimaryPotion;
                        PrimaryPotion = newPotion;
                    }
                    break;
                case SlotType.SecondaryPotion:
                    {
                        var newPotion = equipment as PotionItemData;
                        if (newPotion == PrimaryPotion && newPotion != null)
                            PrimaryPotion = SecondaryPotion;
                        SecondaryPotion = newPotion;
                    }
                    break;
                default:
                    throw new NotImplementedException(slotType.ToString());
            }
            PlayerReference.InvokeUpdateArsenal();
        }
        #endregion

        #region DamageCalculation

        /// <summary>
        /// Also returns the weapon's damage data for the hit. A weapon must be equipped here,
        /// because Weapon is read before the null check in the overload it calls.
        /// </summary>
        public Vector2Int GetPhysicalDamage(out DamageData damageData)
        {
            damageData = Weapon.PlayerPhysicalDamage.DamageData;
            return GetPhysicalDamage();
        }

        public Vector2Int GetMagicDamage(out DamageData damageData)
        {
            damageData = Weapon.Magic.PlayerMagicDamage.DamageData;
            return GetMagicDamage();
        }

        /// <summary>
        /// Damage is returned as a Vector2Int, and it is zero when no weapon is equipped.
        /// </summary>
        public Vector2Int GetPhysicalDamage()
        {
            if (Weapon == null)
                return Vector2Int.zero;

            var damage = GetWeaponDamage(Weapon.PlayerPhysicalDamage);
            // Arrow damage is added only for range-class weapons with an arrow in the slot.
            if (Weapon.WeaponClass == WeaponClass.Range && Arrow)
                damage += Arrow.Damage.Value;

            return damage;
        }

        /// <summary>
        /// Returns zero when no weapon is equipped or the weapon has no magic.
        /// </summary>
        public Vector2Int GetMagicDamage()
        {
            if (Weapon == null || !Weapon.MagicAvailable)
                return Vector2Int.zero;

            return GetWeaponDamage(Weapon.Magic.PlayerMagicDamage);
        }

        /// <summary>
        /// Combines the rank-upgraded base damage of the current weapon with the bonus that the
        /// player's attributes give for this damage data.
        /// </summary>
        public Vector2Int GetWeaponDamage(PlayerDamageData playerDamage)
        {
            var upgradeBonus = GetBasicWeaponDamage(Weapon, playerDamage);

            var attributeBonus = PlayerReference.Attributes.GetAttributeDamage(playerDamage);

            return upgradeBonus + attributeBonus.ToVector();
        }

        /// <summary>
        /// Base damage plus the rank bonus from the table that matches the damage's scaling
        /// attribute. At rank 1 the bonus is 0.
        /// </summary>
        public Vector2Int GetBasicWeaponDamage(WeaponItemData item, PlayerDamageData playerDamage)
        {
            var upgradeBonus = GetDamageUpgrade(playerDamage, GetRank(item));
            return playerDamage.DamageData.Value + upgradeBonus.ToVector();
        }

        #endregion

        #region Quantity
        /// <summary>
        /// Stack limits hold a normal value in Limit.x and a raised value in Limit.y, which is used
        /// when the relic is owned. For example, a knife with Limit (10, 20), no relic and 5 bonus
        /// knives allows 15.
        /// </summary>
        public int GetItemLimit(IQuantifiable item)
        {
            if (item is SubWeaponItemData subWeapon)
            {
                if (subWeapon.SubWeaponCategory == SubWeaponCategory.Knife)
                {
                    // Only knives get BonusKnifes on top of the limit that the relic selects.
                    if (HasRelic(relicForSubWeaponsLimit))
                        return subWeapon.Limit.y + BonusKnifes;
                    else
                        return subWeapon.Limit.x + BonusKnifes;
                }
                else if (!HasRelic(relicForSubWeaponsLimit))
                    return subWeapon.Limit.x;
                else
                    return subWeapon.Limit.y;
            }
            else if (item is PotionItemData)
            {
                // Potions use the potion relic, while every other quantifiable item falls through
                // to Limit.x.
                if (!HasRelic(relicForPotionsLimit))
                    return item.Limit.x;
                else
                    return item.Limit.y;
            }
            return item.Limit.x;
        }

        /// <summary>
        /// The bonus is applied only while none is active, so a second call adds nothing until
        /// RemoveBonusKnifes runs.
        /// </summary>
        public void AddBonusKnifes(int value)
        {
            if (BonusKnifes > 0)
                return;
            BonusKnifes += value;
        }

        /// <summary>
        /// Lowers the bonus and trims the knife stack to the new limit. For example, 18 knives with
        /// a limit that drops to 15 removes 3.
        /// </summary>
        public void RemoveBonusKnifes(int value)
        {
            if (BonusKnifes == 0)
                return;
            BonusKnifes -= value;

            // If the knife stack is emptied by the trim, RemoveItem also clears it from any build
            // slots that hold it.
            var actualKnifes = GetQuantityOfItem(knife);
            var maxKnifes = GetItemLimit(knife);
            if (actualKnifes > maxKnifes)
            {
                var diff = actualKnifes - maxKnifes;
                RemoveItem(knife, diff);
            }
        }

        /// <summary>
        /// Free space left in a stack. A non-stackable item always reports 1, and the result can be
        /// 0 or less when the stack is full.
        /// </summary>
        public int GetAvailableStockSpace(ItemData item)
        {
            if (item is IQuantifiable quantifiable)
                return GetItemLimit(quantifiable) - GetQuantityOfItem(item);
            else
                return 1;
        }

        /// <summary>
        /// A count is only valid for stackable items; any other type throws.
        /// </summary>
        public int GetQuantityOfItem(ItemData item)
        {
            if (item is IQuantifiable)
            {
                // An item that is not stored reads as 0 instead of being looked up.
                if (QuantityItems.ContainsItem(item))
                {
                    int value;
                    switch (item)
                    {
                        case ConsumableItemData equipment:
                            value = Inventory.ConsumableItems.GetValue(equipment);
                            break;
                        case CraftItemData craft:
                            value = Inventory.CraftItems.GetValue(craft);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    return value;
                }
                else
                    return 0;
            }
            else
                throw new NotImplementedException(item.GetType().Name);
        }

        /// <summary>
        /// Sends the item to the consumable or craft dictionary by type. Other stackable types
        /// cannot be added and return false.
        /// </summary>
        private bool AddQuantifiableItem(IQuantifiable quantifiable, int quantity)
        {
            switch (quantifiable)
            {
                case ConsumableItemData equipment:
                    {
                        return AddQuantifiableItem(Inventory.ConsumableItems, equipment, quantity);
                    }
                case CraftItemData crafting:
                    {
                        return AddQuantifiableItem(Inventory.CraftItems, crafting, quantity);
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds up to the limit. For example, with limit 10 and 8 held, adding 5 sets the count to
        /// 10 and returns true. A stack already at 10 returns false.
        /// </summary>
        private bool AddQuantifiableItem<T>(Dictionary<T, int> dic, T item, int amount) where T : ItemData
        {
            var limit = GetItemLimit(item as IQuantifiable);

            // A new entry is clamped as well, so a first pickup of 15 with limit 10 stores 10, and
            // a negative amount stores 0.
            if (dic.ContainsKeyItem(item))
            {
                var tmp = dic.GetValue(item);
                if (tmp >= limit)
                    return false;
                var value = Math.Clamp(tmp + amount, 0, limit);
                dic.SetValue(item, value);
            }
            else
                dic.Add(item, Math.Clamp(amount, 0, limit));
            return true;
        }

        /// <summary>
        /// Subtracts from the stack found by GetKey. When the count reaches 0 or below, the entry
        /// is deleted.
        /// </summary>
        private void RemoveQuantifiableItem<T>(Dictionary<T, int> dic, T item, int amount) where T : ItemData
        {
            var key = dic.GetKey(item);

            dic[key] -= amount;

            if(dic[key] <= 0)
            {
                dic.Remove(key);
                // After a stack is gone, it is cleared from the equipped slots of both builds. For
                // a craft item the cast yields null and nothing changes.
                CheckConsumableEquippedItems(key as ConsumableItemData);
            }
        }

        #endregion

        #region Upgrade
        /// <summary>
        /// Returns only the stored combat items that can be ranked up.
        /// </summary>
        public List<CombatItemData> GetRefinableItems()
        {
            return Inventory.CombatItems.Where(i => i is IRefinable).ToList();
        }

        /// <summary>
        /// Items that cannot be refined report rank 0, and refinable ones default to 1 when they
        /// have no entry.
        /// </summary>
        public int GetEquipmentRank(ItemData combatItem)
        {
            if (combatItem is IRefinable refinable)
            {
                return GetRank(refinable);
            }
            return 0;
        }

        /// <summary>
        /// Gives only the gain from the next rank, as the bonus at rank+1 minus the bonus at the
        /// current rank, for each damage kind a weapon has or for armor on defense items. A
        /// non-refinable item throws.
        /// </summary>
        public UpgradeModifier GetModifierOfNextUpgrade(EquipmentItemData item)
        {
            if (item is IRefinable refinable)
            {
                var rank = GetRank(refinable);
                var result = new UpgradeModifier();
                if (item is WeaponItemData weapon)
                {
                    // For example, going from rank 1 to 2 gives the first table entry minus 0.
                    result.PhysicalDamageUpgrade = GetDamageUpgrade(weapon.PlayerPhysicalDamage, rank + 1) - GetDamageUpgrade(weapon.PlayerPhysicalDamage, rank);
                    if (weapon.MagicAvailable)
                        result.MagicDamageUpgrade = GetDamageUpgrade(weapon.Magic.PlayerMagicDamage, rank + 1) - GetDamageUpgrade(weapon.Magic.PlayerMagicDamage, rank);
                    if (weapon.HasSpecialMove && weapon.SpecialMove.PlayerDamage != null)
                        result.SpecialDamageUpgrade = GetDamageUpgrade(weapon.SpecialMove.PlayerDamage, rank + 1) - GetDamageUpgrade(weapon.SpecialMove.PlayerDamage, rank);
                }
                else if (item is DefenseItemData)
                {
                    // Defense items only report an armor gain, so their damage fields stay at the
                    // default.
                    result.ArmorUpgrade = GetUpgrade(Settings.ArmorUpgrade, rank + 1) - GetUpgrade(Settings.ArmorUpgrade, rank);
                }
                return result;
            }
            else
                throw new InvalidCastException(item.GetType().Name);
        }

        /// <summary>
        /// Raises the stored rank by one. An entry must exist, which AddItem creates on pickup. The
        /// cap at MaxRank is not checked here.
        /// </summary>
        public void UpgradeRank(EquipmentItemData combatItem)
        {
            var key = Inventory.RefinableItemsRank.GetKey(combatItem);
            Inventory.RefinableItemsRank[key]++;
        }

        /// <summary>
        /// Compares for equality, so a rank above MaxRank would not report as maxed.
        /// </summary>
        public bool IsAtMaxRank(ItemData item)
        {
            var refinable = item as IRefinable;
            return GetRank(refinable) == MaxRank;
        }

        /// <summary>
        /// Looks up the stored rank by item.
        /// </summary>
        private int GetRank(IRefinable refinable)
        {
            var item = refinable as ItemData;
            if (Inventory.RefinableItemsRank.ContainsKeyItem(item))
            {
                var key = Inventory.RefinableItemsRank.GetKey(item);
                return Inventory.RefinableItemsRank[key];
            }
            return 1; //LOWEST RANK
        }

        /// <summary>
        /// Picks the upgrade table from the attribute the damage scales with. Vitality or any other
        /// attribute throws.
        /// </summary>
        private int GetDamageUpgrade(PlayerDamageData damageData, int rank)
        {
            List<int> upgraders;
            switch (damageData.ScaleAttribute)
            {
                case BaseAttribute.Strength:
                    upgraders = Settings.StrengthDamageUpgrades;
                    break;
                case BaseAttribute.Dexterity:
                    upgraders = Settings.DexterityDamageUpgrades;
                    break;
                case BaseAttribute.Wisdom:
                    upgraders = Settings.WisdomDamageUpgrades;
                    break;
                default:
                    throw new NotImplementedException();
            }

            return GetUpgrade(upgraders, rank);
        }

        /// <summary>
        /// Upgrade tables start at rank 2: rank r reads entry r-2, so reaching MaxRank needs at
        /// least four entries.
        /// </summary>
        private int GetUpgrade(List<int> upgrades, int rank)
        {
            if (rank <= 1) // BASE
                return 0;

            // For example, rank 5 reads upgrades[3].
            return upgrades[rank - 2];
        }

        #endregion

        /// <summary>
        /// Clears every slot of the item's equipment type in both builds whose item no longer has a
        /// consumable stack, not just the slot holding this item.
        /// </summary>
        private void CheckConsumableEquippedItems(ConsumableItemData item)
        {
            if (item == null)
                return;

            switch (item.EquipmentType)
            {
                case EquipmentType.SubWeapon:
                    Inventory.PrimaryBuild.SubWeapon = CheckConsumableEquippedItem(Inventory.PrimaryBuild.SubWeapon) as SubWeaponItemData;
                    Inventory.SecondaryBuild.SubWeapon = CheckConsumableEquippedItem(Inventory.SecondaryBuild.SubWeapon) as SubWeaponItemData;
                    break;
                case EquipmentType.Arrow:
                    Inventory.PrimaryBuild.Arrow = CheckConsumableEquippedItem(Inventory.PrimaryBuild.Arrow) as ArrowItemData;
                    Inventory.SecondaryBuild.Arrow = CheckConsumableEquippedItem(Inventory.SecondaryBuild.Arrow) as ArrowItemData;
                    break;
                case EquipmentType.Potion:
                    Inventory.PrimaryBuild.PrimaryPotion = CheckConsumableEquippedItem(Inventory.PrimaryBuild.PrimaryPotion) as PotionItemData;
                    Inventory.PrimaryBuild.SecondaryPotion = CheckConsumableEquippedItem(Inventory.PrimaryBuild.SecondaryPotion) as PotionItemData;
                    Inventory.SecondaryBuild.PrimaryPotion = CheckConsumableEquippedItem(Inventory.SecondaryBuild.PrimaryPotion) as PotionItemData;
                    Inventory.SecondaryBuild.SecondaryPotion = CheckConsumableEquippedItem(Inventory.SecondaryBuild.SecondaryPotion) as PotionItemData;
                    break;
            }
        }

        /// <summary>
        /// Keeps the slot's item only while its stack still exists, and returns null otherwise.
        /// </summary>
        private ConsumableItemData CheckConsumableEquippedItem(ConsumableItemData item)
        {
            if (item != null && Inventory.ConsumableItems.ContainsKeyItem(item))
                return item;
            return null;
        }

        //AUTO-EQUIP EMPTY SLOTS

        private void CheckNewItemForEquip(EquipmentItemData item)
        {
            // Auto-equips a newly added item into empty slots. Weapons go only to the active
            // build, or to the other build if the active one is full. All other types may fill an
            // empty slot in each build.
            if (item.EquipmentType == EquipmentType.Weapon)
            {
                if (Weapon == null)
                {
                    Weapon = item as WeaponItemData;

                    if (!IsClassWithShield(Weapon))
                        Shield = null;
                }
                else
                {
                    // The other build's weapon is filled only if it is empty, and it goes through
                    // the same shield check.
                    var other = Inventory.UsingPrimaryBuild ? Inventory.SecondaryBuild : Inventory.PrimaryBuild;
                    if(other.Weapon == null)
                    {
                        other.Weapon = item as WeaponItemData;
                        if (!IsClassWithShield(other.Weapon))
                            other.Shield = null;
                    }
                    return;
                }

            }
            else if (item.EquipmentType == EquipmentType.SubWeapon)
            {
                // Both builds are checked one after the other, so an empty slot in each receives
                // the item.
                if(Inventory.PrimaryBuild.SubWeapon == null)
                {
                    Inventory.PrimaryBuild.SubWeapon = item as SubWeaponItemData;
                }
                if (Inventory.SecondaryBuild.SubWeapon == null)
                {
                    Inventory.SecondaryBuild.SubWeapon = item as SubWeaponItemData;
                    return;
                }

            }
            //ARROW
            else if (item.EquipmentType == EquipmentType.Arrow)
            {
                if (Inventory.PrimaryBuild.Arrow == null)
                {
                    Inventory.PrimaryBuild.Arrow = item as ArrowItemData;
                }
                if (Inventory.SecondaryBuild.Arrow == null)
                {
                    Inventory.SecondaryBuild.Arrow = item as ArrowItemData;
                    return;
                }
            }
            //ARMOR
            else if (item.EquipmentType == EquipmentType.Armor)
            {
                if (Inventory.PrimaryBuild.Armor == null)
                {
                    Inventory.PrimaryBuild.Armor = item as ArmorItemData;
                }
                if (Inventory.SecondaryBuild.Armor == null)
                {
                    Inventory.SecondaryBuild.Armor = item as ArmorItemData;
                    return;
                }
            }
            //SHIELD
            else if (item.EquipmentType == EquipmentType.Shield)
            {
                // A shield is placed only where that build's weapon can carry one; an empty weapon
                // slot counts as allowed.
                if (Inventory.PrimaryBuild.Shield == null && IsClassWithShield(Inventory.PrimaryBuild.Weapon))
                {
                    Inventory.PrimaryBuild.Shield = item as ShieldItemData;
                }
                if (Inventory.SecondaryBuild.Shield == null && IsClassWithShield(Inventory.SecondaryBuild.Weapon))
                {
                    Inventory.SecondaryBuild.Shield = item as ShieldItemData;
                    return;
                }
            }
            //ACESSORIES
            else if (item.EquipmentType == EquipmentType.Acessory)
            {
                var acessory = item as AccessoryItemData;

                // A build that already holds this accessory in either slot is skipped, so the same
                // accessory never fills both slots.
                if (Inventory.PrimaryBuild.PrimaryAcessory != acessory && Inventory.PrimaryBuild.SecondaryAcessory != acessory)
                {
                    if(Inventory.PrimaryBuild.PrimaryAcessory == null)
                    {
                        Inventory.PrimaryBuild.PrimaryAcessory = acessory;
                    }
                    else if(Inventory.PrimaryBuild.SecondaryAcessory == null)
                    {
                        Inventory.PrimaryBuild.SecondaryAcessory = acessory;
                    }
                }
                if (Inventory.SecondaryBuild.PrimaryAcessory != acessory && Inventory.SecondaryBuild.SecondaryAcessory != acessory)
                {
                    if (Inventory.SecondaryBuild.PrimaryAcessory == null)
                    {
                        Inventory.SecondaryBuild.PrimaryAcessory = acessory;
                        return;
                    }
                    if (Inventory.SecondaryBuild.SecondaryAcessory == null)
                    {
                        Inventory.SecondaryBuild.SecondaryAcessory = acessory;
                        return;
                    }
                }
            }
            //POTIONS
            else if (item.EquipmentType == EquipmentType.Potion)
            {
                var potion = item as PotionItemData;

                // Potions follow the accessory rule: skip a build that already has the potion,
                // then fill its primary slot first and its secondary slot next.
                if (Inventory.PrimaryBuild.PrimaryPotion != potion && Inventory.PrimaryBuild.SecondaryPotion != potion)
                {
                    if (Inventory.PrimaryBuild.PrimaryPotion == null)
                    {
                        Inventory.PrimaryBuild.PrimaryPotion = potion;
                    }
                    else if (Inventory.PrimaryBuild.SecondaryPotion == null)
                    {
                        Inventory.PrimaryBuild.SecondaryPotion = potion;
                    }
                }
                if (Inventory.SecondaryBuild.PrimaryPotion != potion && Inventory.SecondaryBuild.SecondaryPotion != potion)
                {
                    if (Inventory.SecondaryBuild.PrimaryPotion == null)
                    {
                        Inventory.SecondaryBuild.PrimaryPotion = potion;
                        return;
                    }
                    if (Inventory.SecondaryBuild.SecondaryPotion == null)
                    {
                        Inventory.SecondaryBuild.SecondaryPotion = potion;
                        return;
                    }
                }
            }
        }
    }
}
