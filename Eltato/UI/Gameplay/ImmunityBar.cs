/*
 * Shows or hides a fixed set of icons, one per damage type, to match a list of immunities.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Eltato.Shared;

namespace Eltato.UI.Gameplay
{
    public class ImmunityBar : SerializedMonoBehaviour
    {
        [Serializable]
        private class ImmunityIconData
        {
            public DamageType damageType;
            public GameObject icon;
        }

        [SerializeField] private List<ImmunityIconData> icons = new List<ImmunityIconData>();

        /// <summary>
        /// Each configured icon is active only if its type is in immunities. Types in the list that
        /// have no configured icon show nothing.
        /// </summary>
        public void DisplayBar(List<DamageType> immunities)
        {
            foreach (var data in icons)
            {
                var hasIcon = immunities.Contains(data.damageType);
                data.icon.SetActive(hasIcon);
            }
        }
    }
}
