/*
 * Spawns a pooled splash particle, unrotated and unparented, at the position of each collider
 * entering the water trigger.
 */
using Eltato.Effects;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.SceneObjects
{
	public class Water : MonoBehaviour
	{
		[SerializeField] private ParticleVFX waterParticle;
		
		private void OnTriggerEnter2D(Collider2D collision)
		{
			ObjectPool.SpawnPooledObject(waterParticle, (Vector2)collision.transform.position, Quaternion.identity, null);
		}
	}
}
