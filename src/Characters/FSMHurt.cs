/*
 * Animator state for the FSM rocket taking a hit. Entry makes it invincible and red. Each update
 * flashes the sprite between red and its base color, pushes the rocket away from recoilDirection
 * and runs its shared checks. Exit restores invincibility and color and clears the last attacker.
 */
using UnityEngine;

namespace Characters
{
    namespace Rocket
    {
        public class FSMHurt : StateMachineBehaviour
        {
            public float recoil;
            private Rigidbody2D rigidbody2d;
            private FSMRocketController rocket;
            private SpriteRenderer sprite;
            private int hurtColorTimer;

            override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                rocket = animator.gameObject.GetComponent<FSMRocketController>();
                rocket.isInvincible = true;

                sprite = animator.gameObject.GetComponent<SpriteRenderer>();
                sprite.color = Color.red;
                hurtColorTimer = 0;
                rigidbody2d = animator.gameObject.GetComponent<Rigidbody2D>();
            }

            override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                animator.SetFloat("Look X", rocket.recoilDirection.x);
                animator.SetFloat("Look Y", rocket.recoilDirection.y);

                // Holds the rocket's attack cooldown at zero for the whole hurt state.
                rocket.cooldownTimer = 0;

                // hurtColorTimer cycles 0 to 3, so the color goes to base at 0 and back to red at
                // 2, switching every two updates.
                if (hurtColorTimer == 0 && sprite.color == Color.red)
                    sprite.color = rocket.baseColor;
                else if (hurtColorTimer == 2)
                    sprite.color = Color.red;
                hurtColorTimer++;
                if (hurtColorTimer >= 4)
                    hurtColorTimer = 0;

                // Each axis gets recoilDirection times -recoil times 250 times deltaTime; e.g.
                // direction (1, 0), recoil 2 and a 0.02 s frame push with (-10, 0).
                rigidbody2d.AddForce(new Vector2(rocket.recoilDirection.x * -1 * recoil * 250 * Time.deltaTime, Time.deltaTime * 250 * rocket.recoilDirection.y * recoil * -1));

                rocket.universalChecks();
            }

            override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                rocket.isInvincible = false;
                sprite.color = rocket.baseColor;
                rocket.enemyThatHitMe = null;
            }
        }
    }
}
