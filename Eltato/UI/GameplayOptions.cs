/*
 * Hands the gameplay options to the parts that read them: the saved ones (or the defaults) when the
 * game starts, then the new ones each time the gameplay settings page saves them.
 */
using UnityEngine;
using Eltato.Gameplay;
using Eltato.Inputs;
using Eltato.Persistence;
using Eltato.Shake;

namespace Eltato.UI
{
    public static class GameplayOptions
    {
        [RuntimeInitializeOnLoadMethod]
        private static void Init()
        {
            Apply(PersistenceManager.LoadGlobalFile(new GameplayOptionsData()));
            GameplaySettings.OnChangeGameplaySettings += Apply;
        }

        private static void Apply(GameplayOptionsData options)
        {
            PlayerInputs.SubWeaponCombo = options.subWeaponCombo;
            GameplayReferences.DamagePopupActive = options.damagePopup;
            Shaker.ShakeActive = options.screenShake;
        }
    }
}
