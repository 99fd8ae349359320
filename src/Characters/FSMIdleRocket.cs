/*
 * Animator state for the standing rocket. It copies canMove into the animator and turns the
 * player's axes into a facing and a Speed parameter for the graph's transitions. It also runs the
 * rocket's shared checks and starts Attack, Special or Absorb from key presses. It applies no
 * force itself.
 */
using UnityEngine;

namespace Characters
{
    namespace Rocket
    {
        public class FSMIdleRocket : StateMachineBehaviour
        {
            FSMRocketController rocket;
            Rigidbody2D rigidbody2D;

            override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                rocket = animator.gameObject.GetComponent<FSMRocketController>();
                // Seeds the look parameters on entry so the idle pose faces the last direction.
                animator.SetFloat("Look X", rocket.lookDirection.x);
                animator.SetFloat("Look Y", rocket.lookDirection.y);
                animator.SetBool("canMove", rocket.canMove);
                rigidbody2D = animator.gameObject.GetComponent<Rigidbody2D>();
            }

            override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                animator.SetBool("canMove", rocket.canMove);
                // With canMove false the state skips input, facing and attacks entirely.
                if(!rocket.canMove)
                {
                    return;
                }


                float vertical = Input.GetAxis("Vertical");
                float horizontal = Input.GetAxis("Horizontal");
                Vector2 move = new Vector2(horizontal, vertical);

                // Facing changes only on non-zero input, so releasing the keys keeps the last
                // direction; input (1, 1) becomes (0.707, 0.707).
                if(!Mathf.Approximately(move.x, 0) || !Mathf.Approximately(move.y, 0))
                {
                    rocket.lookDirection.Set(move.x, move.y);
                    rocket.lookDirection.Normalize();
                }

                animator.SetFloat("Speed", move.magnitude);

                rocket.universalChecks();

                CheckAttack(animator);
            }

            override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {

            }

            private void CheckAttack(Animator animator)
            {
                // No attack starts during the sword cooldown or while a special is active. C and Q
                // are checked separately, so both can trigger in the same update. Q starts Special
                // when absorbState is above zero and Absorb otherwise.
                if (rocket.isCooldown == false && rocket.specialActive == false)
                {
                    if (Input.GetKeyDown(KeyCode.C))
                    {
                        animator.SetTrigger("Attack");
                    }
                    if (Input.GetKeyDown(KeyCode.Q))
                    {
                        if (rocket.absorbState > 0)
                        {
                            animator.SetTrigger("Special");
                        }
                        else
                        {
                            animator.SetTrigger("Absorb");

                        }
                    }
                }
            }
        }
    }
}
