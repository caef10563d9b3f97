/*
 * Keeps a text field showing the player's gold, formatted with thousands separators, while the
 * object is enabled.
 */
using UnityEngine;
using TMPro;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.UI.Gameplay
{
    public class GoldCounter : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI goldValue;

        private void OnEnable()
        {
            // The current value is written first, because the subscription only reports later
            // changes made while enabled.
            OnUpdateGold(PlayerReference.Inventory.Gold);
            PlayerReference.OnUpdateGold += OnUpdateGold;
        }

        private void OnDisable()
        {
            PlayerReference.OnUpdateGold -= OnUpdateGold;
        }

        private void OnUpdateGold(int gold)
        {
            goldValue.text = gold.FormatToThousands();
        }
    }
}
