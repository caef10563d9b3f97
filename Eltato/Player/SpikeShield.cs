/*
 * A combat hitbox that hides itself once the length of its animator's starting state has elapsed
 * after activation. It runs the base removal bookkeeping only while it is still shown.
 */
using UnityEngine;

namespace Eltato.Player
{
    public class SpikeShield : PlayerCombatHitbox
    {
        private float lenght;
        private float time;
        
        public void SetActive(bool value)
        {
            // Activation restarts the timer and forgets earlier hits, so bodies can be damaged
            // again.
            gameObject.SetActive(value);
            if (value)
            {
                time = 0;
                collisions.Clear();
            }
        }
        
        private void Start()
        {
            lenght = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
        }
        
        protected override void Update()
        {
            time += Time.deltaTime;

            if (time >= lenght)
            {
                time = 0;
                gameObject.SetActive(false);
                return;
            }
            
            base.Update();
        }
    }
}
