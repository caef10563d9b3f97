/*
 * Shows a damage range in the attack label as "min - max", so (3, 7) reads "3 - 7". The DamageData
 * overload hides the scale icon and the mana label. The PlayerDamageData overload adds the
 * player's attribute damage to the base range and passes the result, with the scale attribute, to
 * the Vector2Int overload.
 */
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared.ExtensionMethods;
using Eltato.Player.References;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    public class DamageAttributeInfo : SerializedMonoBehaviour
    {
        [Space]
        [SerializeField] private TextMeshProUGUI attack;
        [SerializeField] private TextMeshProUGUI mana;
        [SerializeField] private Image scaleIcon;
        [SerializeField] private Dictionary<BaseAttribute, Sprite> icons = new Dictionary<BaseAttribute, Sprite>();

        public void DisplayDamageInfo(DamageData damage)
        {
            gameObject.SetActive(true);
            scaleIcon.gameObject.SetActive(false);
            mana.gameObject.SetActive(false);
            attack.text = GetVectorDamage(damage.Value);
        }
        
        public void DisplayDamageInfo(PlayerDamageData playerDamage)
        {
            int playerDamageValue = PlayerReference.Attributes.GetAttributeDamage(playerDamage);
            Vector2Int totalDamage = playerDamage.DamageData.Value + playerDamageValue.ToVector();
            
            DisplayDamageInfo(totalDamage, playerDamage.ScaleAttribute);
        }

        public void DisplayDamageInfo(Vector2Int damage, BaseAttribute scaleAttribute, int manaCost = 0)
        {
            gameObject.SetActive(true);
            scaleIcon.gameObject.SetActive(true);
            // A cost of 0 hides the mana label, but its text is still set to "0" below.
            mana.gameObject.SetActive(manaCost != 0);
            attack.text = GetVectorDamage(damage);
            // The scale attribute must be a key in icons, or the Dictionary indexer throws
            // KeyNotFoundException.
            scaleIcon.sprite = icons[scaleAttribute];
            mana.text = manaCost.ToString();
        }

        private string GetVectorDamage(Vector2Int damage)
        {
            return $"{damage.x} - {damage.y}";
        }
    }
}
