/*
 * Pickup coin whose trigger stays off for a configured delay after each enable. After that, it
 * pays gold to an IItemCollector found on the rigidbody of a touching collider. The amount comes
 * from game settings per coin type, except sack coins, which pay whatever SetSackAmount stored.
 * After paying, it plays a sound and the fade-out animation and turns its trigger off.
 * OnFadeOutEnd returns the coin to the object pool.
 */
using System;
using System.Collections;

using Eltato.Audio;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.Shared.ExtensionMethods;

using UnityEngine;

namespace Eltato.SceneObjects
{
    public class Coin : MonoBehaviour
    {
        [SerializeField]
        private CoinType coinType;
        
        [SerializeField]
        private Rigidbody2D rigidbody2d;
        
        [SerializeField]
        private SoundReference collectSFX;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Collider2D triggerCollider;

        private const string FadeOut = "FadeOut";
        
        private int sackAmount;

        private static ItemSettings ItemSettings => GameSettings.Item;

        public void AddRandomVelocity()
        {
            // Both components are drawn from the configured ranges, and x is negated on a coin
            // flip, since the integer Random.Range(0, 2) returns 0 or 1.
            var x = ItemSettings.CoinSpeedRangeX.RandomRange();
            var y = ItemSettings.CoinSpeedRangeY.RandomRange();

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                x = -x;
            }

            rigidbody2d.velocity = new Vector2(x, y);
        }

        public void SetSackAmount(int sackAmount)
        {
            this.sackAmount = sackAmount;
        }

        private void OnEnable()
        {
            StartCoroutine(EnableCollisionInSeconds());
        }

        private IEnumerator EnableCollisionInSeconds()
        {
            // Switching the trigger's GameObject off keeps a freshly enabled coin from being
            // picked up at once.
            triggerCollider.gameObject.SetActive(false);
            
            yield return new WaitForSeconds(ItemSettings.TimeToCollectCoin);
            
            triggerCollider.gameObject.SetActive(true);
        }
        
        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Colliders with no attached rigidbody are skipped, because the collector is looked up
            // on the rigidbody.
            if (collision.attachedRigidbody == false)
            {
                return;
            }

            if(collision.attachedRigidbody.TryGetComponent<IItemCollector>(out var collector))
            {
                // A coin type not listed here throws NotImplementedException, and sack coins pay 0
                // unless SetSackAmount was called.
                var amount = coinType switch
                             {
                                 CoinType.Gold => ItemSettings.GoldCoinsValue,
                                 CoinType.Silver => ItemSettings.SilverCoinsValue,
                                 CoinType.Bronze => ItemSettings.BronzeCoinsValue,
                                 CoinType.Sack => sackAmount,
                                 _ => throw new NotImplementedException()
                             };

                collector.AddGold(amount);
                
                collectSFX.PlaySound(transform.position);

                animator.Play(FadeOut);
                // Turning the trigger off keeps the coin from paying again while it fades out.
                triggerCollider.gameObject.SetActive(false);
            }
        }

        public void OnFadeOutEnd()
        {
            ObjectPool.ReturnToPool(this);
        }

        public enum CoinType
        {
            Gold,
            Silver,
            Bronze,
            Sack
        }
    }
}
