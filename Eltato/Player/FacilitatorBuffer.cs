/*
 * Remembers keys for a short time: a press or an open window is sent with a time to live, and the
 * states ask whether it is still there. Update counts the time down once per fixed step; a key that
 * runs out is dropped and onBufferKeyRemoved names it. A key removed on purpose goes quietly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Eltato.Player
{
	public class FacilitatorBuffer
	{
		private readonly Dictionary<string, float> keys = new Dictionary<string, float>();

		/// <summary>
		/// Raised only when a key's time runs out, not on RemoveKey.
		/// </summary>
		public event Action<string> onBufferKeyRemoved;

		/// <summary>
		/// Adds the key, or gives a key already there the new time to live.
		/// </summary>
		public void SendToBuffer(string key, float seconds) => keys[key] = seconds;

		public bool HasKey(string key) => keys.ContainsKey(key);

		public void RemoveKey(string key) => keys.Remove(key);

		public void Update()
		{
			foreach (var key in keys.Keys.ToList())
			{
				// A listener of an earlier key may have removed this one already.
				if (!keys.TryGetValue(key, out float timeLeft)) continue;

				timeLeft -= Time.fixedDeltaTime;
				if (timeLeft > 0f)
				{
					keys[key] = timeLeft;
					continue;
				}

				keys.Remove(key);
				onBufferKeyRemoved?.Invoke(key);
			}
		}
	}
}
