/*
 * Sets up the Cave SeaSerpent. The body mover is initialised with the body-part distances and the
 * speed, then the speed, movement, growl and death timings are copied into blackboard parameters.
 */
using Eltato.Data;
using Eltato.AI;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    public partial class SeaSerpentInit : InitEnemy
    {
        public BBParameter<float> speed;
        public BBParameter<float> deathTimeBetweenParts;
        public BBParameter<Vector2> newPositionRectSize;
        public BBParameter<Vector2> growlTimeRange;
        public BBParameter<float> returnNextPositionWaitTime;
        public BBParameter<SnakeBodyMover> snakeBodyMover;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Cave.SeaSerpent;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SeaSerpentSettings settings)
        {
            // The same Speed setting feeds both the SnakeBodyMover and the speed parameter, so the
            // two match after setup; Init is called on the mover instance the parameter already
            // holds.
            snakeBodyMover.value.Init(settings.BodyPartsListDistance, settings.Speed);
            speed.value = settings.Speed;

            deathTimeBetweenParts.value = settings.DeathTimeBetweenParts;
            newPositionRectSize.value = settings.NewPositionRectSize;
            growlTimeRange.value = settings.GrowlTimeRange;
            returnNextPositionWaitTime.value = settings.ReturnNextPositionWaitTime;
        }
    }
}
