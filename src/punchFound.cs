/*
 * Raises the animator's found flag whenever this state is exited.
 */
using UnityEngine;
public class punchFound : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("found", true);
    }


}
