/*
 * Picks one random cultist entry in Awake, applies its override controller to the animator and
 * publishes its isMale flag through IsMale for other code to read.
 */
using System.Collections.Generic;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Effects
{
    public class CultistRandomizer : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private List<CultistOverride> cultists;

        [HideInInspector] public bool IsMale;

        private void Awake()
        {
            var currentCultist = cultists.GetRandom();
            animator.runtimeAnimatorController = currentCultist.animatorOverride;
            IsMale = currentCultist.isMale;
        }
    }

    /// <summary>
    /// Serializable pairing, so each controller and its flag are always chosen together.
    /// </summary>
    [System.Serializable]
    public class CultistOverride
    {
        public AnimatorOverrideController animatorOverride;
        public bool isMale;
    }
}
