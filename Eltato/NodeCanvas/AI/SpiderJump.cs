/*
 * Moves the spider between ground and ceiling. From the ground, it plays the jump animation and
 * sets an upward velocity just large enough to cover the gap minus its body height. From the
 * ceiling, it plays the fall animation and inverts the gravity scale. Both paths set a flight
 * time. The update waits spinTimePercent of that time, turns the spider over, shifts it by one
 * body height, toggles isOnCeiling and clears executingJump.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    [Category("Eltato/AI")]
    public partial class SpiderJump : ActionTask
    {
        public BBParameter<bool> executingJump;
        public BBParameter<bool> isOnCeiling;
        public BBParameter<Animator> animator;
        public BBParameter<string> jumpAnimation;
        public BBParameter<Vector2> jumpPosition;
        public BBParameter<Collider2D> bodyCollider;
        public BBParameter<Rigidbody2D> rb;
        public BBParameter<string> fallAnimation;

        /// <summary>
        /// The fraction of the flight time at which the flip happens. For example, 0.8 of a 1 s
        /// flight flips at 0.8 s.
        /// </summary>
        public float spinTimePercent;

        private float time;

        protected override void OnExecute()
        {
            executingJump.value = true;
            if (!isOnCeiling.value)
            {
                JumpToCeiling();
                return;
            }

            JumpToGround();
        }

        protected override void OnUpdate()
        {
            if (elapsedTime >= time * spinTimePercent)
            {
                // The flip uses the old isOnCeiling value to pick a direction, so isOnCeiling is
                // toggled only afterwards.
                agent.transform.rotation = Quaternion.Euler(180, agent.transform.eulerAngles.y, agent.transform.eulerAngles.z);
                if (!isOnCeiling.value)
                    GroundToCeilingSpin();

                else
                    CeilingToGroundSpin();

                isOnCeiling.value = !isOnCeiling.value;
                executingJump.value = false;
                EndAction(true);
            }
        }

        void JumpToCeiling()
        {
            animator.value.Play(jumpAnimation.value);
            float jumpY = (jumpPosition.value.y - agent.transform.position.y) - bodyCollider.value.bounds.size.y;
            Vector2 jumpVelocity = new Vector2(0, 0);
            // Uses v = sqrt(2gh). With a gap of 4.9, gravity -9.81 and scale 1, v is about 9.8.
            // The target must sit higher than one body height above the spider, or the square root
            // gets a negative argument.
            jumpVelocity.y = Mathf.Sqrt(jumpY * 2f * -Physics2D.gravity.y * rb.value.gravityScale);
            // This is the time for gravity to bring v back to zero, the top of the jump. With v =
            // 9.8 that is about 1 s.
            time = jumpVelocity.y / (-Physics2D.gravity.y * rb.value.gravityScale);
            rb.value.velocity = jumpVelocity;
        }

        void JumpToGround()
        {
            animator.value.Play(fallAnimation.value);
            float jumpY = (agent.transform.position.y - jumpPosition.value.y) - bodyCollider.value.bounds.size.y;
            // The scale was made negative when the spider reached the ceiling. Negating it again
            // restores downward pull.
            rb.value.gravityScale *= -1;
            // Fall time from h = g·t²/2, computed with the restored scale. A drop of 4.9 at scale
            // 1 takes about 1 s.
            time = Mathf.Sqrt(jumpY * 2f / (-Physics2D.gravity.y * rb.value.gravityScale));
        }

        void GroundToCeilingSpin()
        {
            // A negative scale pulls the body upward, holding it on the ceiling. The position
            // shift lifts it by one body height.
            rb.value.gravityScale *= -1;
            Vector2 position = agent.transform.position;
            position.y += bodyCollider.value.bounds.size.y;
            agent.transform.position = position;
        }

        void CeilingToGroundSpin()
        {
            Vector2 position = agent.transform.position;
            position.y -= bodyCollider.value.bounds.size.y;
            agent.transform.position = position;
        }
    }
}
