/*
 * Carries a popup's localized title, confirm and deny texts, an Action<bool> callback and a
 * startConfirming flag.
 */
using System;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.UI {
    public struct PopupRequest {
        public LocalizedString title;
        public LocalizedString confirm;
        public LocalizedString deny;
        public Action<bool> callback;
        public bool startConfirming;
    }
}
