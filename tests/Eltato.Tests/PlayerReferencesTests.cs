/*
 * Tests the player's inventory and attributes starting from a new game's data. Stack limits, gold,
 * equipment builds, refinement ranks, levels, orbs, a saved slot and input blocking are each
 * driven through the public methods and then read back. Items are loaded as assets by name, and
 * some tests put private fields such as the relic or the gold achievement into the
 * InventoryController with Set before filling it.
 */
using Eltato.Achievements;
using Eltato.AssetManagement;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Persistence;
using Eltato.Player.References;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The inventory starts as a new game's: the default inventory of the shipped settings (a sword
    /// and a full stack of potions in the primary build).
    /// </summary>
    public class PlayerReferencesTests : SaveFolderTest
    {

        /// <summary>
        /// PlayerReference is static, so it is reset for each test to stop references set by an
        /// earlier test from carrying over.
        /// </summary>
        public PlayerReferencesTests()
        {
            PlayerReference.Reset();
        }

        /// <summary>
        /// Takes an inventory whose private fields are already set, or makes a new one, and then
        /// fills it with the settings' default inventory.
        /// </summary>
        private static InventoryController NewGameInventory(InventoryController inventory = null)
        {
            inventory ??= new InventoryController();
            inventory.SetInventory(GameSettings.Player.DefaultInventory);
            return inventory;
        }

        [Fact]
        public void StackStopsAtItsLimitUntilTheRelicRaisesIt()
        {
            var relic = Item<RelicItemData>("PotionBag");
            var inventory = NewGameInventory(new InventoryController().Set("relicForPotionsLimit", relic));
            var potion = AssetManager.LoadAssetSync<PotionItemData>("Items/Potion");

            // The potion stack starts full, so one more potion is refused.
            Assert.False(inventory.AddItem(potion));
            // The relic that raises the potion limit is added like any other item.
            Assert.True(inventory.AddItem(relic));
            Assert.True(inventory.AddItem(potion, 3));
            // The quantity ends at six rather than five plus three. The add is accepted but stops
            // at the raised limit, and the next single potion is refused.
            Assert.Equal(6, inventory.GetQuantityOfItem(potion));
            Assert.False(inventory.AddItem(potion));
        }

        [Fact]
        public void GoldIsNotSpentPastWhatIsHeld()
        {
            // The gold achievement's goal is set far above the 30 added here.
            var achievement = Item<IntAchievementData>("HighGold").Set("goal", 1000);
            var inventory = NewGameInventory(new InventoryController().Set("highGoldIntAchievement", achievement));

            inventory.AddGold(30);

            // Removing 40 of 30 fails and leaves the gold unchanged. Removing exactly what is held
            // succeeds and leaves zero.
            Assert.False(inventory.RemoveGold(40));
            Assert.Equal(30, inventory.Gold);
            Assert.True(inventory.RemoveGold(30));
            Assert.Equal(0, inventory.Gold);
        }

        [Fact]
        public void EquippedItemsBelongToTheBuildInUse()
        {
            var inventory = NewGameInventory();
            var sword = inventory.GetEquippedItem(SlotType.Weapon);
            var axe = Item<WeaponItemData>("Axe");
            var ring = Item<AccessoryItemData>("Ring");
            var amulet = Item<AccessoryItemData>("Amulet");

            Assert.True(inventory.AddItem(axe));
            // In the second build the newly added axe becomes the weapon.
            inventory.SwitchBuild();
            Assert.Same(axe, inventory.GetEquippedItem(SlotType.Weapon));
            inventory.SetEquippedItem(ring, SlotType.PrimaryAcessory);
            inventory.SetEquippedItem(amulet, SlotType.SecondaryAcessory);
            // Putting the amulet into the primary slot while it already sits in the secondary slot
            // swaps the two, so the ring moves to the secondary slot.
            inventory.SetEquippedItem(amulet, SlotType.PrimaryAcessory);
            Assert.Same(ring, inventory.GetEquippedItem(SlotType.SecondaryAcessory));

            // Back in the first build the sword returns and the primary accessory is empty,
            // because the accessory changes belonged only to the second build.
            inventory.SwitchBuild();
            Assert.Same(sword, inventory.GetEquippedItem(SlotType.Weapon));
            Assert.Null(inventory.GetEquippedItem(SlotType.PrimaryAcessory));
        }

        [Fact]
        public void RefinementRaisesTheRankUpToTheMaxAndTheWeaponDamageWithIt()
        {
            var inventory = NewGameInventory();
            var sword = (WeaponItemData)inventory.GetEquippedItem(SlotType.Weapon);
            var baseDamage = inventory.GetBasicWeaponDamage(sword, sword.PlayerPhysicalDamage);

            Assert.Equal(1, inventory.GetEquipmentRank(sword));
            // At rank 1 the next upgrade adds 1 to physical damage.
            Assert.Equal(1, inventory.GetModifierOfNextUpgrade(sword).PhysicalDamageUpgrade);
            while (!inventory.IsAtMaxRank(sword))
                inventory.UpgradeRank(sword);

            Assert.Equal(InventoryController.MaxRank, inventory.GetEquipmentRank(sword));
            // Over all the upgrades from rank 1 to MaxRank, the damage range rises by 4 at both
            // ends.
            Assert.Equal(baseDamage + new Vector2Int(4, 4), inventory.GetBasicWeaponDamage(sword, sword.PlayerPhysicalDamage));
        }

        [Fact]
        public void XPPastTheNextLevelGivesALevelAndAPointThatRaisesMaxHP()
        {
            // The PlayerStatusData is assigned straight to a PlayerAttributes variable.
            PlayerAttributes attributes = new PlayerStatusData();
            attributes.CalculateNextLevelXP();

            // 99 XP stays below the first threshold. Adding 51 more gives 150, which reaches level
            // 2 with 50 left over and one attribute point, so the level-1 threshold here is 100.
            attributes.AddXP(99);
            Assert.Equal(1, attributes.Level);
            attributes.AddXP(51);
            Assert.Equal((2, 50, 1), (attributes.Level, attributes.CurrentXP, attributes.AttributePoints));

            // At the maximum level XP still adds up, but no level or point comes with it.
            PlayerAttributes maxed = new PlayerStatusData { level = GameSettings.Player.Status.MaxLevel };
            // Starting at MaxLevel, a million XP brings neither a level nor a point.
            maxed.CalculateNextLevelXP();
            maxed.AddXP(1000000);
            Assert.Equal((GameSettings.Player.Status.MaxLevel, 0), (maxed.Level, maxed.AttributePoints));

            int maxHP = attributes.MaxHP;
            // Spending the single point on Vitality raises MaxHP by 5 and leaves no points.
            attributes.AddAttribute(BaseAttribute.Vitality);
            Assert.Equal(maxHP + 5, attributes.MaxHP);
            Assert.Equal(0, attributes.AttributePoints);
        }

        [Fact]
        public void AnOrbPickedUpRaisesTheMaximumOfItsPoints()
        {
            var inventory = NewGameInventory();
            PlayerAttributes attributes = new PlayerStatusData();
            // The orb pickup reaches the attributes through PlayerReference, so those attributes
            // and this inventory are set as the current references.
            PlayerReference.SetReferences(null, attributes, null, inventory);
            int maxHP = attributes.MaxHP;

            Assert.True(inventory.AddItem(Item<OrbItemData>("HealthOrb")));
            Assert.Equal(maxHP + 5, attributes.MaxHP);
        }

        [Fact]
        public void NewGameSlotFromTheDefaultInventoryRoundTripsThroughItsFile()
        {
            // The slot data is built from the default inventory, saved to slot 0 and read back
            // from the file into a new inventory.
            PersistenceManager.Save(nameof(GameSlotData), new GameSlotData(GameSettings.Player.DefaultInventory, null));
            PersistenceManager.SaveSlotAsync(0).AsTask().Wait();

            var read = PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(0).AsTask().Result;
            var inventory = new InventoryController();
            inventory.SetInventory(read.playerInventory);

            var sword = inventory.GetEquippedItem(SlotType.Weapon);
            Assert.Equal("Sword", sword.name);
            Assert.Equal(1, inventory.GetEquipmentRank(sword));
            // Five potions sit in the primary potion slot, the full stack that the stack test
            // starts from.
            Assert.Equal(5, inventory.GetQuantityOfItem(inventory.GetEquippedItem(SlotType.PrimaryPotion)));
            Assert.Equal(1, read.playerStatus.level);
        }

        [Fact]
        public void PlayerInputsGoQuietWhileInputIsBlocked()
        {
            var inputs = new PlayerInputs(true);
            var jumps = 0;
            inputs.OnJumpDown += () => jumps++;
            // This object is the owner of the block. Input comes back only when input is enabled
            // again with the same owner.
            var cutscene = new object();
            void Jump()
            {
                InputSystem.FindAction("Player/Jump").Press();
                InputSystem.FindAction("Player/Jump").Release();
            }

            PlayerReference.SetActivePlayerInput(false, cutscene);
            Jump();
            PlayerReference.SetActivePlayerInput(true, cutscene);
            Jump();
            inputs.Dispose();

            // Only the jump made after input was enabled again is counted.
            Assert.Equal(1, jumps);
        }
    }
}
