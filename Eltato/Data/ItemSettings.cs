/*
 * Holds designer-tuned numbers for coins, dropped items, arrows, carry limits and upgrade tables
 * in one ScriptableObject asset created from the editor menu, and hands them out through read-only
 * properties. Nothing is computed except the arrow and crafting limits, which are widened to the
 * same Vector2Int shape as the potion and sub-weapon limits. Values come from the serialized
 * asset; the field initializers only supply the defaults of a newly created asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Item", fileName = "Item")]
    public class ItemSettings : ScriptableObject
    {
        [SerializeField] private Sprite noteIconSprite;
        [SerializeField] private Sprite noteGameSprite;

        // Coins
        [SerializeField, Range(0, 1)] private float timeToCollectCoin = 0.5f;
        /// <summary>
        /// With the defaults, one gold coin is worth 100 bronze and one silver is worth 10 bronze;
        /// Min(1) keeps each value from reaching zero in the inspector.
        /// </summary>
        [SerializeField, Min(1)] private int goldCoinsValue = 100;
        [SerializeField, Min(1)] private int silverCoinsValue = 10;
        [SerializeField, Min(1)] private int bronzeCoinsValue = 1;
        /// <summary>
        /// Both components default to 99, so a reader that treats x and y as the two ends of a
        /// range gets one fixed value.
        /// </summary>
        [SerializeField] private Vector2 coinSpeedRangeX = new Vector2(99, 99);
        [SerializeField] private Vector2 coinSpeedRangeY = new Vector2(99, 99);

        // Drop Items
        [SerializeField, Range(0, 1)] private float timeToCollectItem = 0.5f;
        [SerializeField] private Vector2 dropItemSpeedRangeX = new Vector2(2, 7);
        [SerializeField] private Vector2 dropItemSpeedRangeY = new Vector2(2, 7);

        // Arrow
        [SerializeField, VectorSlider(-50,50)] private Vector2 arrowShootVelocity = new Vector2(20, 1);
        [SerializeField, Range(0,5)] private float arrowShootGravityScale = 1;
        [SerializeField, VectorSlider(-50,50)] private Vector2 stuckArrowRandomRotationRange = new Vector2(-10, 10);
        [SerializeField, Range(0,20)] private float stuckArrowTimeToDispawn = 5;

        // Strong Shoot
        [SerializeField, VectorSlider(-50,50)] private Vector2 strongShootArrowVelocity = new Vector2(20, -10);
        [SerializeField, VectorSlider(-50,50)] private Vector2 strongShootAirArrowVelocity = new Vector2(20, -5);

        /// <summary>
        /// Potion and sub-weapon limits keep separately editable x and y components, unlike the
        /// arrow and crafting limits below.
        /// </summary>
        [SerializeField] private Vector2Int potionsLimit = new Vector2Int(5, 6);
        [SerializeField] private Vector2Int subWeaponsLimit = new Vector2Int(10, 12);
        [SerializeField, Range(0, 200)] private int arrowsLimit = 99;
        [SerializeField, Range(0, 200)] private int craftingLimit = 99;

        /// <summary>
        /// UpgradeCount only sets the starting capacity, so the list can still hold any number of
        /// entries; each default table is the four values 1 to 4.
        /// </summary>
        [SerializeField] private List<int> strengthDamageUpgrades = new List<int>(UpgradeCount) { 1, 2, 3, 4 };
        [SerializeField] private List<int> dexterityDamageUpgrades = new List<int>(UpgradeCount) { 1, 2, 3, 4 };
        [SerializeField] private List<int> wisdomDamageUpgrades = new List<int>(UpgradeCount) { 1, 2, 3, 4 };
        [SerializeField] private List<int> armorUpgrades = new List<int>(UpgradeCount) { 1, 2, 3, 4 };

        /// <summary>
        /// Because it is a compile-time constant, the field initializers above can use it even
        /// though it is declared after them.
        /// </summary>
        private const int UpgradeCount = 4;

        public Sprite NoteGameSprite => noteGameSprite;
        public Sprite NoteIconSprite => noteIconSprite;

        public int GoldCoinsValue => goldCoinsValue;
        public int SilverCoinsValue => silverCoinsValue;
        public int BronzeCoinsValue => bronzeCoinsValue;

        public Vector2 CoinSpeedRangeX => coinSpeedRangeX;
        public Vector2 CoinSpeedRangeY => coinSpeedRangeY;

        public Vector2 DropItemSpeedRangeX => dropItemSpeedRangeX;
        public Vector2 DropItemSpeedRangeY => dropItemSpeedRangeY;

        public Vector2 ArrowShootVelocity => arrowShootVelocity;
        public float ArrowShootGravityScale => arrowShootGravityScale;
        public Vector2 StuckArrowRandomRotationRange => stuckArrowRandomRotationRange;
        public float StuckArrowTimeToDispawn => stuckArrowTimeToDispawn;

        public Vector2 StrongShootArrowVelocity => strongShootArrowVelocity;
        public Vector2 StrongShootAirArrowVelocity => strongShootAirArrowVelocity;

        public Vector2Int PotionsLimit => potionsLimit;
        public Vector2Int SubWeaponsLimit => subWeaponsLimit;
        /// <summary>
        /// Builds a new Vector2Int with the single slider value in both components, so with the
        /// default of 99 callers get (99, 99) and can read every limit the same way.
        /// </summary>
        public Vector2Int ArrowsLimit => new Vector2Int(arrowsLimit, arrowsLimit);
        public Vector2Int CraftingLimit => new Vector2Int(craftingLimit, craftingLimit);

        /// <summary>
        /// Returns the serialized list itself, not a copy, so any change made through it alters the
        /// asset's data for every other reader.
        /// </summary>
        public List<int> StrengthDamageUpgrades => strengthDamageUpgrades;
        public List<int> DexterityDamageUpgrades => dexterityDamageUpgrades;
        public List<int> WisdomDamageUpgrades => wisdomDamageUpgrades;
        public List<int> ArmorUpgrade => armorUpgrades;

        public float TimeToCollectItem => timeToCollectItem;
        public float TimeToCollectCoin => timeToCollectCoin;
    }
}
