/*
 * Each time this screen is enabled, the level-up object is shown only if the player has more than
 * zero attribute points.
 */
using UnityEngine;
using Eltato.Player.References;

namespace Eltato.UI.Gameplay
{
    public class PauseScreen : MonoBehaviour
    {
        #region VARIABLES

        [SerializeField] private GameObject levelUp;

        #endregion

        #region MONOBEHAVIOUR

        private void OnEnable()
        {
            bool canLevelUp = PlayerReference.Attributes.AttributePoints > 0;
            levelUp.SetActive(canLevelUp);
        }

        #endregion
    }
}
