/*
 * Pickup for an item stack, either placed in a room or spawned at runtime through SetItem. After
 * loading finishes, a placed item checks a per-room save key and turns itself off if it was
 * already collected. A spawned item instead enables its trigger after a delay. On touch, the item
 * is offered to an IItemCollector. If the collector refuses, a text popup spawns and the drop
 * stays. Otherwise listeners hear OnItemCollected, the effect plays, placed items are saved as
 * collected and the item is cleared.
 */
using System;
using System.Collections;

using Eltato.Audio;
using Eltato.Data;
using Eltato.Level;
using Eltato.ObjectPooling;
using Eltato.Persistence;
using Eltato.Persistence.Converters;
using Eltato.Shared.ExtensionMethods;

using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Eltato.SceneObjects
{
    public class DropItem : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer spriteRenderer;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Rigidbody2D rigidbody2d;

        [SerializeField]
        protected SoundReference collectSFX;

        [SerializeField]
        private Collider2D triggerCollider;
        
        [SerializeField]
        private Transform textPopup;

        [SerializeField]
        private ItemData item;

        [Range(1, 99)]
        [SerializeField]
        private int amount;

        /// <summary>
        /// Set only by SetItem; a spawned drop is never read from or written to the save.
        /// </summary>
        private bool wasSpawned;

        private const string FadeOut = "FadeOut";

        public ItemData Item => item;

        public int Amount => amount;

        public event Action<DropItem> OnItemCollected = _ => { };

        /// <summary>
        /// Only placed drops with an item take part in saving, and Unity's bool conversion treats a
        /// null or destroyed asset as no item.
        /// </summary>
        private bool CanBeSaved => wasSpawned == false && item;

        private static ItemSettings ItemSettings => GameSettings.Item;

        /// <summary>
        /// Example: room prefab "Cave" and item asset "Potion" give "Cave/DropItem/Potion", so two
        /// placed drops of the same item in one room share one entry.
        /// </summary>
        private string SaveKey => LevelManager.CurrentRoomInfo.PrefabName + "/DropItem/" + (item ? item.name : "NULL ITEM - Please Check");

        private bool ShowAmount()
        {
            // True only for items implementing IQuantifiable.
            return item is IQuantifiable;
        }

        private void OnValidateItemData()
        {
            // Copies the item's sprite to the renderer; item must be assigned.
            spriteRenderer.sprite = item.GameSprite;
        }

        private void OnEnable()
        {
            // The trigger starts off. CheckSave turns it on for placed drops, and
            // EnableCollisionInSeconds does so for spawned ones.
            triggerCollider.gameObject.SetActive(false);
            StartCoroutine(CheckSave());
        }

        private IEnumerator CheckSave()
        {
            yield return new WaitForEndOfFrame();
            // SaveKey reads the current room, so the lookup waits until the end of the frame and
            // until LevelManager reports loading done.
            yield return new WaitUntil(() => LevelManager.IsLoading == false);

            if (CanBeSaved)
            {
                var save = PersistenceManager.Load(SaveKey, false);
                
                // A saved true means already collected, so the object turns itself off; otherwise
                // it stays active and its trigger is enabled.
                gameObject.SetActive(save == false);
                
                triggerCollider.gameObject.SetActive(true);
            }
        }

        public void SetItem(ItemData itemData, int amount = 1)
        {
            // Marking the drop as spawned makes CanBeSaved false, so CheckSave and the collect
            // path skip the save.
            wasSpawned = true;
            
            item = itemData;
            this.amount = amount;
            spriteRenderer.sprite = itemData.GameSprite;

            StartCoroutine(EnableCollisionInSeconds());
        }

        public void AddRandomVelocity()
        {
            var x = ItemSettings.DropItemSpeedRangeX.RandomRange();
            var y = ItemSettings.DropItemSpeedRangeY.RandomRange();

            // Same scheme as Coin.AddRandomVelocity, but using the drop-item speed ranges.
            if (Random.Range(0, 2) == 0)
            {
                x = -x;
            }

            rigidbody2d.velocity = new Vector2(x, y);
        }

        public void OnFadeOutEnd()
        {
            ObjectPool.ReturnToPool(this);
        }

        private IEnumerator EnableCollisionInSeconds()
        {
            yield return new WaitForSeconds(ItemSettings.TimeToCollectItem);
            
            triggerCollider.gameObject.SetActive(true);
        }
        
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.attachedRigidbody == false)
            {
                return;
            }

            if(collision.attachedRigidbody.TryGetComponent<IItemCollector>(out var collector))
            {
                // When the collector refuses, the drop keeps its item and its trigger on, so a
                // later touch can try again.
                var collected = collector.AddItem(item, amount);

                if (collected == false)
                {
                    ObjectPool.SpawnPooledObject(textPopup, transform.position);
                    
                    return;
                }
                
                OnItemCollected(this);
                    
                SpawnFX();
                
                triggerCollider.gameObject.SetActive(false);

                // Only placed drops write their key, which matches the value CheckSave reads back.
                if (wasSpawned == false)
                {
                    PersistenceManager.Save(SaveKey, true);
                }
                
                // Clearing item also makes CanBeSaved false, so a re-enable does not consult the
                // save.
                item = null;
            }
        }

        /// <summary>
        /// Virtual so subclasses can replace the default sound and fade-out; Orb overrides it.
        /// </summary>
        protected virtual void SpawnFX()
        {
            collectSFX.PlaySound(transform.position);
            animator.Play(FadeOut);
        }
    }
}
