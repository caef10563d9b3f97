/*
 * Stands in an arena wave's spawn point while the enemy's entrance plays: Setup gives its animator
 * the enemy's controller, and when the entrance animation calls SpawnEnemy, the real enemy comes
 * out of the pool in its place (under the enemy counter, whose children are the wave's enemies)
 * and the puppet goes back to its pool.
 */
using Eltato.Data;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.AI
{
    public class ArenaPuppet : MonoBehaviour
    {
        [SerializeField] private Animator animator;

        private ArenaEnemy arenaEnemy;
        private Transform enemyCounter;

        public Animator Animator => animator;

        public void Setup(ArenaEnemy arenaEnemy, Transform enemyCounter)
        {
            this.arenaEnemy = arenaEnemy;
            this.enemyCounter = enemyCounter;
            animator.runtimeAnimatorController = arenaEnemy.AnimatorController;
        }

        public void SpawnEnemy()
        {
            arenaEnemy.EnemyPrefab.SpawnPooledObject(transform.position, transform.rotation, enemyCounter);
            this.ReturnToPool();
        }
    }
}
