/*
 * Six enemy slots for an arena wave, in two rows, A and B, each with a left, up and right field.
 */
using System;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable] public struct ArenaWave
    {
        public ArenaEnemy EnemyLeftA;
        public ArenaEnemy EnemyUpA;
        public ArenaEnemy EnemyRightA;
        [Space]
        public ArenaEnemy EnemyLeftB;
        public ArenaEnemy EnemyUpB;
        public ArenaEnemy EnemyRightB;
    }
}
