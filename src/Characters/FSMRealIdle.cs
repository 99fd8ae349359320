/*
 * An idle variant without attack keys: it copies canMove, updates facing and Speed from the axes,
 * stops the body and runs the rocket's shared checks.
 */
using UnityEngine;

namespace Characters
{
    namespace Rocket
    {
        public class FSMRealIdle : StateMachineBehaviour
        {
            FSMRocketController rocket;
            Rigidbody2D rigidbody2D;

            override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                rocket = animator.gameObject.GetComponent<FSMRocketController>();
                animator.SetFloat("Look X", rocket.lookDirection.x);
                animator.SetFloat("Look Y", rocket.lookDirection.y);
                animator.SetBool("canMove", rocket.canMove);
                rigidbody2D = animator.gameObject.GetComponent<Rigidbody2D>();
            }

            override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                animator.SetBool("canMove", rocket.canMove);
                // When canMove is false the update returns before zeroing velocity, so the body
                // keeps whatever motion it has.
                if(!rocket.canMove)
                {
                    return;
                }


                float vertical = Input.GetAxis("Vertical");
                float horizontal = Input.GetAxis("Horizontal");
                Vector2 move = new Vector2(horizontal, vertical);

                // Zero input leaves lookDirection as it was, so the rocket keeps facing its last
                // heading.
                if(!Mathf.Approximately(move.x, 0) || !Mathf.Approximately(move.y, 0))
                {
                    rocket.lookDirection.Set(move.x, move.y);
                    rocket.lookDirection.Normalize();
                }

                animator.SetFloat("Speed", move.magnitude);

                // Velocity is set to zero every update, so no push or drift survives in this state
                // while movement is allowed.
                rigidbody2D.velocity = new Vector2(0f, 0f);

                rocket.universalChecks();
            }

            override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {

            }
        }
    }
}
