/*
 * Shows the player's notes as a pooled, scrollable list. Selecting a row puts that note's name and
 * description into the title and description texts. Rows are spawned from the pool on enable and
 * returned on disable, so the list holds rows only while the screen is shown. Submit or cancel,
 * from a row or from the input handler, plays a sound and then raises onCloseScreen at the end of
 * the frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.ObjectPooling;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Eltato.UI.Gameplay
{
    public class ArchiveScreen : MonoBehaviour, IListController<ListNoteItem>
    {
        [SerializeField] private TextMeshProUGUI title;
        [SerializeField] private TextMeshProUGUI description;
        [SerializeField] private GameObject itemInfoPanel;
        [SerializeField] private AutoScroll autoScroll;
        [SerializeField] private UISounds uiSounds;

        [Header("Prefabs")]
        [SerializeField] private ListNoteItem listArchiveItem;

        [Header("Events")]
        [SerializeField] private UnityEvent onCloseScreen;

        private InventoryController Inventory => PlayerReference.Inventory;

        private readonly List<ListNoteItem> list = new List<ListNoteItem>();
        
        private UIInputs uiInputs;

        private void Awake()
        {
            uiInputs = new UIInputs(false);
            uiInputs.OnSubmitPressed += OnSubmitPressed;
            uiInputs.OnCancel += CancelListItem;
        }

        private void OnDestroy() => uiInputs.Dispose();

        private void OnEnable()
        {
            var allNotes = Inventory.GetAllNotes();
            bool noNotesFound = allNotes.Count == 0;
            itemInfoPanel.SetActive(!noNotesFound);
            
            // With no notes the info panel is hidden and the input handler is turned on, so submit
            // or cancel can still close the empty screen.
            if (noNotesFound)
            {
                uiInputs.SetActive(true);
                title.text = string.Empty;
                description.text = string.Empty;
                return;
            }
            
            // ToList makes a new list, so Reverse changes only this copy, and the rows appear in
            // the reverse of the inventory's order.
            allNotes = allNotes.ToList();
            allNotes.Reverse();
            foreach (var item in allNotes)
            {
                var notesItem = ObjectPool.SpawnPooledObject(listArchiveItem, autoScroll.Content);
                notesItem.Setup(this, item, autoScroll);
                list.Add(notesItem);
            }

            this.SelectWithDelay(list[0].gameObject);
        }

        private void OnDisable()
        {
            // Every row goes back to the pool and the list is emptied, so the next OnEnable builds
            // the list again from nothing.
            uiInputs.SetActive(false);
            foreach (var item in list)
                item.ReturnToPool();
            list.Clear();
        }

        public void SelectListItem(ListNoteItem itemList)
        {
            title.text = itemList.Item.ItemName;
            description.text = itemList.Item.Description;
        }

        public void SubmitListItem(ListNoteItem itemList)
        {
            uiSounds.OnSubmit();
            StartCoroutine(InputDelay());
        }

        /// <summary>
        /// The input handler has no row to pass, so it passes null; SubmitListItem never reads its
        /// argument.
        /// </summary>
        private void OnSubmitPressed() => SubmitListItem(null);
        
        public void CancelListItem()
        {
            uiSounds.OnCancel();
            StartCoroutine(InputDelay());
        }

        /// <summary>
        /// Raises onCloseScreen only at the end of the current frame, after the submit or cancel
        /// sound has been started.
        /// </summary>
        private IEnumerator InputDelay()
        {
            yield return new WaitForEndOfFrame();
            onCloseScreen.Invoke();
        }
    }
}
