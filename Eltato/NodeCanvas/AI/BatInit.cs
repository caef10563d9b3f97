/*
 * Copies the Cave area's bat speed and eye blink delay into blackboard parameters and returns
 * those settings as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class BatInit : InitEnemy
    {
        public BBParameter<float> speed;
        public BBParameter<float> eyeBlinkDelay;

        protected override EnemyData Init()
        {
            BatSettings settings = GameSettings.Areas.Cave.Bat;
            SetupVariables(settings);

            return settings;
        }

        /// <summary>
        /// Virtual, so a subclass can override it to write further values from the same settings.
        /// </summary>
        protected virtual void SetupVariables(BatSettings settings)
        {
            speed.value = settings.Speed;
            eyeBlinkDelay.value = settings.EyeBlinkDelay;
        }
    }
}
