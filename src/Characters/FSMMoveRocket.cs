/*
 * Animator state for the moving rocket. Each update it reads the axes, updates the shared facing
 * on non-zero input and sends look, Speed and canMove to the animator. It then pushes the body
 * with a force from the input and checks attack keys before the rocket's shared checks.
 */
using UnityEngine;

namespace Characters
{
    namespace Rocket
    {
        public class FSMMoveRocket : StateMachineBehaviour
        {
            private Rigidbody2D rigidbody2d;
            private float speed;
            private FSMRocketController rocket;

            override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                rocket = animator.gameObject.GetComponent<FSMRocketController>();
                rigidbody2d = animator.gameObject.GetComponent<Rigidbody2D>();
            }

            override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                speed = rocket.speed;
                float vertical = Input.GetAxis("Vertical");
                float horizontal = Input.GetAxis("Horizontal");
                Vector2 move = new Vector2(horizontal, vertical);

                // Zero input leaves lookDirection untouched, so the rocket keeps its last heading.
                if(!Mathf.Approximately(move.x, 0) || !Mathf.Approximately(move.y, 0))
                {
                    rocket.lookDirection.Set(move.x, move.y);
                    rocket.lookDirection.Normalize();
                }
                
                animator.SetFloat("Look X", rocket.lookDirection.x);
                animator.SetFloat("Look Y", rocket.lookDirection.y);
                animator.SetFloat("Speed", move.magnitude);
                // canMove is refreshed each update, giving the animator's transitions its current
                // value.
                animator.SetBool("canMove", rocket.canMove);

                // Each axis gets input times a fixed factor of 6 times 250 times deltaTime; e.g.
                // full right input in a 0.02 s frame gives (30, 0).
                rigidbody2d.AddForce(new Vector2(horizontal * 6 * 250 * Time.deltaTime, Time.deltaTime * 250 * vertical * 6));

                CheckAttack(animator);
                rocket.universalChecks();
            }

            override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                
            }

            private void CheckAttack(Animator animator)
            {
                
                // Same rule as the idle state: no attack starts during the cooldown or an active
                // special. Q picks Special when absorbState is above zero and Absorb otherwise,
                // and C and Q can both trigger in one update.
                if(rocket.isCooldown == false && rocket.specialActive == false) 
                {
                    if(Input.GetKeyDown(KeyCode.C))
                    {
                        animator.SetTrigger("Attack");
                    }
                    if(Input.GetKeyDown(KeyCode.Q))
                    {
                        if(rocket.absorbState > 0)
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
