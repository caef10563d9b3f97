/*
 * Runs a bonfire rest point: interacting lights it, raises the static rest event and opens a menu,
 * and the bonfire cannot be used again until the menu's fade-out ends. The menu's buttons call the
 * public methods: opening the save screen pauses time until its close callback, resetting
 * attributes closes the menu, and fast travel drops the menu at once before loading the chosen
 * room.
 */
using System;
using Eltato.Audio;
using Eltato.Effects;
using Eltato.Level;
using Eltato.ObjectPooling;
using Eltato.Player.References;
using Eltato.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.SceneObjects
{
	public class SavePoint : MonoBehaviour
	{
		[SerializeField] private Button firstBtn;
		[SerializeField] private Button fastTravelBtn;
		[SerializeField] private Button resetAttributesBtn;
		
		[SerializeField] private Animator popupAnimator;
		[SerializeField] private GameObject bonfireUI;
		
		[SerializeField] private Interactable interactable;
		[SerializeField] private Transform activeBonfire;
		[SerializeField] private Transform inactiveBonfire;
		[SerializeField] private Transform particlePoint;

		[Space] 
		[SerializeField] private ParticleVFX particlesBonfire;

		#region Sounds
		[SerializeField] private SoundReference savePointSound;
		[SerializeField] private SoundReference resetAttributesSound;
		#endregion
		
		#region Animation Clips
		private const string FadeOut = "FadeOut";
		#endregion

		#region Events
		public static event Action OnRestSave;
		#endregion
		
		private void Awake()
		{
			interactable.EnableInteraction(OnInteract, true);
		}

		private void OnInteract()
		{
			savePointSound.PlaySound(transform);
			
			OnRestSave();
			
			bonfireUI.SetActive(true);
			
			// Interaction
			firstBtn.Select();
			// Fast travel and attribute reset only become pressable when the player's inventory
			// has them.
			fastTravelBtn.interactable = PlayerReference.Inventory.HasFastTravel;
			resetAttributesBtn.interactable = PlayerReference.Inventory.HasResetAttributes;
			
			// VFX
			activeBonfire.gameObject.SetActive(true);
			inactiveBonfire.gameObject.SetActive(false);
			
			// Particles
			particlesBonfire.SpawnPooledObject(particlePoint.position);
		}

		public void OnOpenSaveUI()
		{
			// Time stays stopped until the save screen calls OnCloseSaveUI back, which sets the
			// scale back to 1.
			Time.timeScale = 0f;
			UIManager.SaveUI.OpenSave(OnCloseSaveUI);
		}

		private void OnCloseSaveUI()
		{
			Time.timeScale = 1f;

			firstBtn.Select();
		}

		public void OnCloseBonfireUI()
		{
			// Deselects buttons
			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);

			// Plays Animator to close UI
			popupAnimator.Play(FadeOut);
		}

		public void OnFadeOutEnds()
		{
			bonfireUI.SetActive(false);
			interactable.InteractionEnd();
			
			// Interaction is registered again only here, so the bonfire can be used anew once the
			// menu is hidden.
			interactable.EnableInteraction(OnInteract, true);
		}
		
		public void OnResetAttributes()
		{
			resetAttributesSound.PlaySound(null);
			
			PlayerReference.Attributes.ResetAttributes();
			OnCloseBonfireUI();
		}

		/// <summary>Fast travel screen's confirm: leaves the bonfire and loads the room at its save point.</summary>
		public void OnFastTravel(string address)
		{
			// The fade is skipped: the menu is hidden and interaction restored at once before the
			// room loads.
			OnFadeOutEnds();
			LevelManager.LoadRoomAsyncAtSpecialPoint(address, ReferenceType.SavePoint);
		}
	}
}
