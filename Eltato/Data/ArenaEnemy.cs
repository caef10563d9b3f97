/*
 * Asset that pairs an animator controller with an enemy prefab transform. It is created from the
 * Assets menu, and its read-only properties stop callers from reassigning either reference.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Arena Enemy", fileName = "NewArenaEnemy")]
    public class ArenaEnemy : ScriptableObject
    {
        [SerializeField] private RuntimeAnimatorController animatorController;
        [SerializeField] private Transform enemyPrefab;

        public RuntimeAnimatorController AnimatorController { get => animatorController; }
        public Transform EnemyPrefab { get => enemyPrefab; }
    }
}
