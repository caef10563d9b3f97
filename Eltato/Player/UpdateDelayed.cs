/*
 * Holds one pending action and runs it once on the next Update. A later SetUpdate before that
 * replaces it.
 */
using System;

namespace Eltato.Player
{
	public class UpdateDelayed
	{
		private Action updateAction = () => { };

		public bool HasUpdate { get; private set; }

		public void Update()
		{
			if (HasUpdate)
			{
				updateAction();
				HasUpdate = false;
			}
		}

		public void SetUpdate(Action update)
		{
			updateAction = update;
			HasUpdate = true;
		}
	}
}
