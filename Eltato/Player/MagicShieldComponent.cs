/*
 * Keeps the player on an invincible physics layer while draining mana each frame. Once mana runs
 * out, it plays the dissipate clip, waits for the clip to finish, then hides itself and restores
 * the default layer. Init must run before the first Update, because Update reads the controller
 * that Init stores.
 */
using System.Collections;
using UnityEngine;

namespace Eltato.Player {

    public class MagicShieldComponent : MonoBehaviour {

        [SerializeField] private Animator animator = default;

        private PlayerController playerController = default;

        private int manaLossPerSecond = default;
        private bool active = default;

        public void Init(int manaLossPerSecond, PlayerController playerController) {

            this.playerController = playerController;
            this.manaLossPerSecond = manaLossPerSecond;

            active = true;

            this.playerController.Physics.PlayerInvincibleLayer();

        }

        public bool IsActive() {

            return active;

        }

        private void Update() {

            // Drain scales with frame time: 10 mana per second over a 0.016 s frame drains 0.16.
            float manaDrained = Time.deltaTime * manaLossPerSecond;
            if (active) {

                if (playerController.Status.HasMana(manaDrained, false) == false) {

                    animator.Play("MagicShield_08_Dissipate");

                    active = false;

                    StartCoroutine(OnAnimationEnd());

                }
                else {

                    playerController.Status.ConsumeMP(manaDrained);

                }

            }

        }

        public IEnumerator OnAnimationEnd() {

            // Skipping one frame lets the animator enter the dissipate state before its normalized
            // time is read.
            yield return null;

            while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1) {

                yield return null; 

            }

            // Deactivating also runs OnDisable, which restores the layer and clears active as
            // well.
            gameObject.SetActive(false);

            playerController.Physics.PlayerDefaultLayer();

        }

        private void OnDisable() {

            playerController.Physics.PlayerDefaultLayer();

            active = false;

        }

    }

}
