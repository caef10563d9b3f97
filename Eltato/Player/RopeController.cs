/*
 * Tracks which rope rings the hero is within range of, picks the nearest eligible one as the
 * current ring and draws the rope to it while attached. Range events from RopeRing fill and drain
 * the candidate list. Update either redraws the rope end or picks the ring again, and Attach and
 * Detach switch the renderer and the ring. Init must run before Update, and Destroy removes the
 * handlers from the static events.
 */
using Eltato.Data;
using Eltato.SceneObjects;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Player
{
	[Serializable]
	public class RopeController
	{
		private float SwingMinDistance => GameSettings.SceneObjects.SwingMinDistance;

		[SerializeField] private LineRenderer ropeRenderer;
		private Transform playerTransform;
		private Transform handTransform;

		/// <summary>
		/// While true, SetCurrent refuses to change the ring, and leaving a ring's range does not
		/// clear it.
		/// </summary>
		private bool attached;

		private readonly List<RopeRing> availableRings = new List<RopeRing>();

		public RopeRing CurrentRing { get; private set; }

		public bool HasRing => CurrentRing != null;

		public void Init(Transform bodyTransform)
		{
			playerTransform = bodyTransform;
			handTransform = ropeRenderer.transform;
			RopeRing.OnPlayerInsideRange += AddNewRing;
			RopeRing.OnPlayerOutsideRange += RemoveCurrentRing;
		}

		public void Destroy()
		{
			RopeRing.OnPlayerInsideRange -= AddNewRing;
			RopeRing.OnPlayerOutsideRange -= RemoveCurrentRing;
		}

		public void LockRing()
		{
			// Freezes the current ring choice without showing the rope.
			attached = true;
		}

		public void Attach()
		{
			ropeRenderer.enabled = true;
			attached = true;
			// CurrentRing must be set before this call, since a null ring throws here.
			CurrentRing.Attach();
			UpdateRope();
		}

		public void Detach()
		{
			ropeRenderer.enabled = false;
			attached = false;
			CurrentRing.Detach();
		}

		private void AddNewRing(RopeRing ring)
		{
			availableRings.Add(ring);
		}

		private void RemoveCurrentRing(RopeRing ring)
		{
			availableRings.Remove(ring);

			if (!attached)
				SetCurrent(null);
		}

		public void Update(bool ropeAvailable)
		{
			if (attached)
				UpdateRope();
			else if (availableRings.Count > 0 && ropeAvailable)
				FindBestRing();
		}

		/// <summary>
		/// Keeps the closest ring that is level with or above the player, ahead of its facing
		/// (positive local x), and at least SwingMinDistance away. For example, with a minimum of
		/// 2, rings at 1.5 and 4 give the one at 4. If none qualifies, the current ring becomes
		/// null.
		/// </summary>
		private void FindBestRing()
		{
			float bestImportance = float.PositiveInfinity;
			RopeRing bestRing = null;

			foreach (var ring in availableRings)
			{
				var ringPos = ring.transform.position;

				if (ringPos.y < playerTransform.position.y) continue;
				if (playerTransform.InverseTransformPoint(ringPos).x <= 0) continue;

				var distance = (playerTransform.position - ringPos).magnitude;

				if (distance < SwingMinDistance) continue;
				if (distance >= bestImportance) continue;

				bestImportance = distance;
				bestRing = ring;
			}

			SetCurrent(bestRing);
		}

		private void SetCurrent(RopeRing ring)
		{
			if (attached || CurrentRing == ring)
				return;

			CurrentRing?.SetGlowEnabled(false);
			CurrentRing = ring;
			CurrentRing?.SetGlowEnabled(true);
		}

		private void UpdateRope()
		{
			// The ring center is converted into the hand's local space before it is set as the
			// rope's second point.
			var ringPosition = handTransform.InverseTransformPoint(CurrentRing.Center);
			ropeRenderer.SetPosition(1, ringPosition);
		}
	}
}
