/*
 * Listens for the game-over event. When it fires, it freezes time, blocks player input and shows
 * the death screen with focus on its first button. From there the player can reload the current
 * save slot, or open the load screen and come back to the death screen when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Eltato.Player.References;
using Eltato.Persistence;
using Eltato.Shared;

namespace Eltato.UI.Gameplay
{
    public class GameOver : MonoBehaviour
    {
        [SerializeField] private GameObject deathScreen = null;
        [SerializeField] private Button firstBtn = null;
        [SerializeField] private Button loadGameBtn = null;
        [SerializeField] private GameEvent onGameOver = null;
        [SerializeField] private UnityEvent onReloadScene = null;

        private void Awake()
        {
            // Subscribed in Awake and removed in OnDestroy, so the handler works even while this
            // object is inactive.
            onGameOver += OnGameOver;
        }

        private void OnDestroy()
        {
            onGameOver -= OnGameOver;
        }

        private void OnGameOver()
        {
            // A timeScale of 0 stops scaled time; nothing in this class sets it back.
            Time.timeScale = 0;

            // Disable the input
            PlayerReference.SetActivePlayerInput(false, this);

            // Activate the game over UI
            deathScreen.SetActive(true);

            // Selects the first option
            firstBtn.Select();
        }

        //on press Load Last Save btn
        public void OnLoadLastSave()
        {
            // The slot reload runs before the inspector-bound reload callbacks are invoked.
            PersistenceManager.ReloadCurrentSlot();
            onReloadScene.Invoke();
        }

        //on press Load Game btn
        public void OnLoadGame()
        {
            deathScreen.SetActive(false);
            // OnCloseSaveUI is passed as the close callback; it shows the death screen again and
            // focuses the button that opened the load screen.
            UIManager.SaveUI.OpenLoading(OnCloseSaveUI);
        }

        private void OnCloseSaveUI()
        {
            deathScreen.SetActive(true);
            loadGameBtn.Select();
        }
    }
}
