/*
 * Drop item whose collection effect plays the sound, spawns the orb data's collect animation from
 * the pool and returns itself to the pool at once instead of fading out.
 */
using Eltato.Data;
using Eltato.Level;

using Eltato.ObjectPooling;
using Eltato.Persistence;
using Eltato.Persistence.Converters;
using Eltato.Shared.ExtensionMethods;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Orb : DropItem
    {
        /// <summary>
        /// Null when the item is not OrbItemData, so SpawnFX needs an OrbItemData item.
        /// </summary>
        private OrbItemData ItemData => Item as OrbItemData;

        protected override void SpawnFX()
        {
            collectSFX.PlaySound(transform.position);
            ObjectPool.SpawnPooledObject(ItemData.CollectAnimation, transform.position); 
            ObjectPool.ReturnToPool(this);
        }
    }
}
