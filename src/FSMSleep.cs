/*
 * Player-controlled animator state. Each update copies rocket.canMove into the animator; when
 * movement is allowed, it turns the input axes into facing and Speed, runs the rocket's shared
 * checks, then turns key presses into attack, special or absorb triggers.
 */
using UnityEngine;
using Characters.Rocket;
public class FSMSleep : StateMachineBehaviour
{
    FSMRocketController rocket;
    Rigidbody2D rigidbody2D;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rocket = animator.gameObject.GetComponent<FSMRocketController>();
        animator.SetFloat("Look X", rocket.lookDirection.x);
        animator.SetFloat("Look Y", rocket.lookDirection.y);
        animator.SetBool("canMove", rocket.canMove);
        rigidbody2D = animator.gameObject.GetComponent<Rigidbody2D>();
    }

    

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.SetBool("canMove", rocket.canMove);
        if (!rocket.canMove)
        {
            return;
        }
        float vert = Input.GetAxis("Vertical");
        float horz = Input.GetAxis("Horizontal");
        Vector2 direction = new Vector2(horz, vert);
       
        // Facing is rewritten only when some axis input is non-zero, so releasing the keys keeps
        // the last direction.
        if (!(Mathf.Approximately(direction.x, 0) && Mathf.Approximately(direction.y, 0)))
        {
            rocket.lookDirection.Set(direction.x, direction.y);
            rocket.lookDirection.Normalize();
        }
        animator.SetFloat("Speed", direction.magnitude);
        rocket.universalChecks();
        CheckAttack(animator);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    private void CheckAttack(Animator animator)
    {

        // Keys are ignored during cooldown or while a special is active. Pressing C and Q in the
        // same frame sets both triggers.
        if (!rocket.isCooldown && !rocket.specialActive)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                animator.SetTrigger("Attack");
               
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {

                // Q fires the special when absorbState is above 0, and otherwise starts absorbing.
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
