/*
 * Copies the gas timing and damage from the global scene-object settings onto a hit box and into
 * blackboard variables, then ends successfully in the same frame. The durations written out are
 * shortened by the hit-box delays.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.SceneObjects;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.NodeCanvas.SceneObjects
{
    [Category("Eltato/SceneObjects")]
    [Description("Initialize the Gas object.")]

    public class GasInit : ActionTask
	{
		public BBParameter<Vector2> gasWaitDuration;
		public BBParameter<Vector2> gasDuration;
		public BBParameter<float> delayToEnableHitBox;
		public BBParameter<float> delayToDisableHitBox;

		[RequiredField]
		public BBParameter<HitBox> hitBox;

		protected override void OnExecute()
		{
			var settings = GameSettings.SceneObjects;

			hitBox.value.SetDamage(settings.GasDamageData, false);

			delayToEnableHitBox.value = settings.GasDelayToEnableHitBox;
			delayToDisableHitBox.value = settings.GasDelayToDisableHitBox;

			// Each range loses the opposite delay: the wait is shortened by the disable delay and
			// the active time by the enable delay, so the delays are not counted twice.
			gasWaitDuration.value = settings.GasWaitDuration - settings.GasDelayToDisableHitBox.ToVector();
			gasDuration.value = settings.GasDuration - settings.GasDelayToEnableHitBox.ToVector();
			EndAction(true);
		}
	}
}
