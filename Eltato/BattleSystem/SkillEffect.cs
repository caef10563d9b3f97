/*
 * Base of every effect that runs on a battle entity for a while: Start when it is applied,
 * Update each frame until it reports that it is finished, End when it is removed.
 */
using System;

namespace Eltato.BattleSystem
{
    [Serializable]
    public abstract class SkillEffect
    {
        /// <summary>
        /// Applies the effect; an effect that only acts when its owner calls it has nothing to
        /// apply.
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// Returns true once the effect is finished. An effect with no work over time is finished
        /// at its first update.
        /// </summary>
        public virtual bool Update() => true;

        /// <summary>
        /// Undoes what Start did; an effect that changed nothing has nothing to undo.
        /// </summary>
        public virtual void End()
        {
        }
    }
}
