/*
 * A move variant that drives the body by rocket.speed and does not check attack keys or run the
 * rocket's shared checks. It updates facing from non-zero input and keeps look, Speed and canMove
 * current in the animator.
 */
using UnityEngine;

namespace Characters
{
    namespace Rocket
    {
        public class FSMRealMove : StateMachineBehaviour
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
                // speed is read again every update, so the sword state's reduction of rocket.speed
                // takes effect at once.
                speed = rocket.speed;
                float vertical = Input.GetAxis("Vertical");
                float horizontal = Input.GetAxis("Horizontal");
                Vector2 move = new Vector2(horizontal, vertical);

                if(!Mathf.Approximately(move.x, 0) || !Mathf.Approximately(move.y, 0))
                {
                    rocket.lookDirection.Set(move.x, move.y);
                    rocket.lookDirection.Normalize();
                }
                
                animator.SetFloat("Look X", rocket.lookDirection.x);
                animator.SetFloat("Look Y", rocket.lookDirection.y);
                animator.SetFloat("Speed", move.magnitude);
                animator.SetBool("canMove", rocket.canMove);

                // Each axis gets input times speed times 250 times deltaTime; with speed 4 and a
                // 0.02 s frame, full right input gives (20, 0).
                rigidbody2d.AddForce(new Vector2(horizontal * speed * 250 * Time.deltaTime, Time.deltaTime * 250 * vertical * speed));
            }

            override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                
            }
        }
    }
}
