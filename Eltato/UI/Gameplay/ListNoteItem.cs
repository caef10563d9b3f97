/*
 * Note list row that runs the base ListItem setup and then shows only the note's name, with no
 * icon.
 */
using Eltato.Data;
using TMPro;
using UnityEngine;

namespace Eltato.UI.Gameplay
{
    public class ListNoteItem : ListItem<ListNoteItem, NoteItemData>
    {
        [SerializeField] private TextMeshProUGUI itemName;
        
        public override void Setup(IListController<ListNoteItem> controller, NoteItemData item, AutoScroll autoScroll)
        {
            base.Setup(controller, item, autoScroll);
            itemName.text = item.ItemName;
        }
    }
}
