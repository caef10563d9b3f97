/*
 * Writes the Cave small spider's speed into its blackboard parameter and returns the settings as
 * EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class SmallSpiderInit : InitEnemy
    {
        public BBParameter<float> speed;

        protected override EnemyData Init()
        {
            // Every small spider reads the same Cave entry.
            SmallSpiderSettings settings = GameSettings.Areas.Cave.SmallSpider;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SmallSpiderSettings settings)
        {
            speed.value = settings.Speed;
        }
    }
}
