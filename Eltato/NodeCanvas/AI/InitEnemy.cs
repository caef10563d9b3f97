/*
 * Base action for enemy setup: OnExecute gets the subclass's EnemyData from Init, passes it to the
 * agent's Setup, then ends with success.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public abstract class InitEnemy : ActionTask<Eltato.AI.Enemy>
    {
        protected override void OnExecute()
        {
            var data = Init();
            agent.Setup(data);

            EndAction(true);
        }

        protected abstract EnemyData Init();
    }
}
