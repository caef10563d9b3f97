/*
 * Builds the crafting menu each time it is enabled and takes the player through picking a recipe,
 * choosing an amount and confirming the craft. The list holds recipes whose note the player owns,
 * followed by the default recipes. Highlighting a recipe spawns pooled ingredient rows showing how
 * many of each the player holds. Submitting checks the ingredients and opens a number picker
 * capped by CalculateMax. Confirming the number removes the ingredients, adds the result and shows
 * a success panel. The next submit press closes that panel and returns to the recipe list.
 * lastIndex carries the chosen recipe between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using System.Linq;
using UnityEngine.UI;
using Eltato.Data;
using Eltato.Player.References;
using Eltato.Audio;
using Eltato.Achievements;
using Eltato.UIElements;
using Eltato.ObjectPooling;

namespace Eltato.UI.Gameplay
{
    public class AlchemyScreen : MonoBehaviour, IListController<ListRecipeItem>
    {
        [SerializeField] private GameObject craftPanel = null;

        [SerializeField] private GameObject recipesSelection = null;
        [SerializeField] private RectTransform ingredientsContainer = null;
        [SerializeField] private AutoScroll recipesAutoScroll = null;
        [SerializeField] private ItemInfoPanel itemInfoPanel = null;

        [Space]
        [SerializeField] private GameObject totalBox = null;
        [SerializeField] private NavigatorInt totalNavigator = null;

        [SerializeField] private GameObject successPanel = null;
        [SerializeField] private TextMeshProUGUI craftedItemName = null;
        [SerializeField] private Image craftedItemIcon = null;
        [SerializeField] private GameObject[] hiddenButtonsOnSuccess = null;

        [SerializeField] private UISounds uiSounds = null;
        [SerializeField] private SoundReference confirmedCraft = null;
        [SerializeField] private SoundReference craftNotAllowed = null;
        [SerializeField] private AchievementData firstCraftAchievement = null;

        /// <summary>
        /// Prefabs that ObjectPool clones; every spawned copy is returned to the pool, never
        /// destroyed.
        /// </summary>
        [SerializeField] private ListRecipeItem listRecipeItem = null;
        [SerializeField] private ListIngredientItem listIngredientItem = null;

        private AlchemySettings AlchemySettings => GameSettings.Alchemy;
        private InventoryController Inventory => PlayerReference.Inventory;
        /// <summary>
        /// Rows for the highlighted recipe only; they are replaced whenever another recipe is
        /// highlighted.
        /// </summary>
        private readonly List<ListIngredientItem> currentIngredients = new List<ListIngredientItem>();
        private readonly List<ListRecipeItem> allRecipes = new List<ListRecipeItem>();

        private Eltato.Inputs.UIInputs uiInputs;
        /// <summary>
        /// Index into allRecipes of the recipe being crafted, set in SubmitListItem and read when
        /// the amount is confirmed and when focus returns to the list.
        /// </summary>
        private int lastIndex;

        private void Awake()
        {
            // Created inactive, so submit presses reach OnCloseSuccessPanel only after
            // OnNavigatorSubmit turns the inputs on; OnCloseSuccessPanel turns them off again.
            uiInputs = new Eltato.Inputs.UIInputs(false);
            uiInputs.OnSubmitPressed += OnCloseSuccessPanel;
        }

        private void OnDestroy()
        {
            uiInputs.Dispose();
        }

        /// <summary>
        /// The list is rebuilt on every enable, so recipes unlocked since the last visit appear.
        /// The first entry gets both EventSystem focus and a direct SelectListItem call.
        /// </summary>
        private void OnEnable()
        {
            CreateRecipeList();
            EventSystem.current.SetSelectedGameObject(allRecipes[0].gameObject);
            SelectListItem(allRecipes[0]);
        }

        /// <summary>
        /// Returns every pooled row and empties both lists, so the next OnEnable starts from
        /// nothing.
        /// </summary>
        private void OnDisable()
        {
            foreach (var r in currentIngredients)
            {
                r.ReturnToPool();
            }

            foreach (var r in allRecipes)
            {
                r.ReturnToPool();
            }

            allRecipes.Clear();
            currentIngredients.Clear();
        }

        private void CreateRecipeList()
        {
            var playerNotes = Inventory.GetAllNotes();
            // Keeps each entry whose recipe item is among the player's notes and takes its craft
            // data, then appends DefaultRecipes. Unlocked recipes are listed before the default
            // ones.
            foreach (var recipe in AlchemySettings.AlchemyRecipes
                .Where(r => playerNotes.ContainsItem(r.recipe))
                .Select(r => r.alchemyCraft)
                .Concat(AlchemySettings.DefaultRecipes)
                .ToList())
            {
                var item = ObjectPool.SpawnPooledObject(listRecipeItem, recipesAutoScroll.Content);
                item.Setup(this, recipe, recipesAutoScroll);
                allRecipes.Add(item);
            }
        }

        /// <summary>
        /// Returns the previous ingredient rows before spawning new ones, so rows never pile up
        /// across selections. Each row gets the ingredient and the player's current quantity of it.
        /// </summary>
        public void SelectListItem(ListRecipeItem recipe)
        {
            foreach (var i in currentIngredients)
            {
                i.ReturnToPool();
            }
            currentIngredients.Clear();

            foreach (var r in recipe.Item.craftIngredients.ingredients)
            {
                var item = ObjectPool.SpawnPooledObject(listIngredientItem, ingredientsContainer);
                var itemQuantity = Inventory.GetQuantityOfItem(r.craftItem);
                item.Setup(r, itemQuantity, false);
                currentIngredients.Add(item);
            }

            itemInfoPanel.ShowItemDetails(recipe.Item.recipeResult);
        }

        /// <summary>
        /// Has three outcomes. With the ingredients and a max above 0, it opens the amount picker
        /// and returns. With the ingredients but a max of 0, it pulses the stock display and plays
        /// the refusal sound. Without the ingredients, it plays only the refusal sound.
        /// </summary>
        public void SubmitListItem(ListRecipeItem recipe)
        {
            if (Inventory.HasIngredients(recipe.Item.craftIngredients.ingredients))
            {
                var max = CalculateMax(recipe.Item);
                if (max > 0)
                {
                    lastIndex = allRecipes.IndexOf(recipe);
                    recipesSelection.SetActive(false);
                    totalBox.SetActive(true);

                    // The navigator gets the pair 1 and max, plus 1, so the choice cannot exceed
                    // what CalculateMax allows.
                    var vector = new Vector2Int(1, max);
                    totalNavigator.Init(vector, 1);
                    totalNavigator.Select();

                    uiSounds.OnSubmit(null);
                    return;
                }
                else
                {
                    itemInfoPanel.PulseStock();
                }
            }
            craftNotAllowed.PlaySound();
        }

        public void CancelListItem()
        {
            // Close panel
            gameObject.SetActive(false);
        }

        /// <summary>
        /// total is the amount chosen in the navigator. Each ingredient is removed in its per-craft
        /// quantity times total, for example 3 per craft × 2 crafts = 6. The result item is then
        /// added total times.
        /// </summary>
        public void OnNavigatorSubmit(int total)
        {
            var recipe = allRecipes[lastIndex].Item;
            foreach (var r in recipe.craftIngredients.ingredients)
            {
                Inventory.RemoveItem(r.craftItem, r.quantity * total);
            }

            Inventory.AddItem(recipe.recipeResult, total);

            // Update display and open the success panel
            craftedItemName.text = recipe.recipeResult.ItemName;
            craftedItemIcon.sprite = recipe.recipeResult.MenuSprite;

            craftPanel.SetActive(false);
            successPanel.SetActive(true);
            foreach (var item in hiddenButtonsOnSuccess)
            {
                item.SetActive(false);
            }
            confirmedCraft.PlaySound();

            // Runs on every confirmed craft, not only the first one.
            firstCraftAchievement.Complete();

            uiInputs.SetActive(true);
            // Clearing the selection leaves no button under focus while the success panel is open.
            EventSystem.current.SetSelectedGameObject(null);
        }

        public void OnNavigatorChange(int total)
        {
            currentIngredients.ForEach(r => r.MultiplyQuantity(total));
        }

        public void OnCloseSuccessPanel()
        {
            uiSounds.OnSubmit(null);

            uiInputs.SetActive(false);
            // Close success panel
            totalBox.SetActive(false);
            successPanel.SetActive(false);
            craftPanel.SetActive(true);
            foreach (var item in hiddenButtonsOnSuccess)
            {
                item.SetActive(true);
            }

            // The return to the recipe list is deferred until the end of the frame instead of
            // happening inside this submit callback.
            StartCoroutine(SubmitDelay());
        }

        private IEnumerator SubmitDelay()
        {
            yield return new WaitForEndOfFrame();

            OnReturnToRecipes();
        }

        public void OnReturnToRecipes()
        {
            totalBox.SetActive(false);
            recipesSelection.SetActive(true);
            EventSystem.current.SetSelectedGameObject(allRecipes[lastIndex].gameObject);
        }

        /// <summary>
        /// Starts from the free stock space for the result and lowers it to each ingredient's owned
        /// amount divided by its per-craft quantity. Integer division rounds down. Example: 10 free
        /// slots, and an ingredient needing 3 with 7 owned, gives 7 / 3 = 2.
        /// </summary>
        private int CalculateMax(AlchemyCraft craft)
        {
            var max = Inventory.GetAvailableStockSpace(craft.recipeResult);

            foreach (var r in craft.craftIngredients.ingredients)
            {
                var inventoryAmount = Inventory.GetQuantityOfItem(r.craftItem);
                var craftAmount = inventoryAmount / r.quantity;
                if (craftAmount < max)
                {
                    max = craftAmount;
                }
            }

            return max;
        }
    }
}
