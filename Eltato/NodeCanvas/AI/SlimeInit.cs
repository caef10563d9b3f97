/*
 * Writes the Cave slime's move and rotation speeds into the blackboard and returns the settings as
 * EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class SlimeInit : InitEnemy
    {
        public BBParameter<float> moveSpeed;
        public BBParameter<float> rotationSpeed;

        protected override EnemyData Init()
        {
            SlimeSettings settings = GameSettings.Areas.Cave.Slime;
            SetupVariables(settings);

            return settings;
        }

        /// <summary>
        /// Protected; SpikeSlimeInit calls it with its own settings before adding spike values.
        /// </summary>
        protected void SetupVariables(SlimeSettings settings)
        {
            moveSpeed.value = settings.MoveSpeed;
            rotationSpeed.value = settings.RotationSpeed;
        }
    }
}
