/*
 * Animator state that slides the piece from its position on entry to the chosen cell over
 * durationOfMovement seconds, then ends its turn. Cell offsets from allyMovementController become
 * world distances through the piece's own collider size. On exit it clears the piece's target,
 * sets active to false and reports to the object named Battle Controller.
 */
using UnityEngine;

namespace chessBasedTEST{
public class moveToPointFSM : StateMachineBehaviour
{   
    allyMovementController playerScript;
    float deltax, deltay;
    Vector2 startPosition;
    float duration;
    Vector2 positionToMoveTo;
    float time;

    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerScript = animator.gameObject.GetComponent<allyMovementController>();
        BoxCollider2D box = animator.gameObject.GetComponent<BoxCollider2D>();
        duration = playerScript.durationOfMovement;
        deltax = playerScript.targetx * box.bounds.size.x;
        deltay = playerScript.targety * box.bounds.size.y;
        startPosition = animator.gameObject.transform.position;
        positionToMoveTo = new Vector2(animator.gameObject.transform.position.x+deltax, animator.gameObject.transform.position.y+deltay);
        time = 0;
    }
   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Time advances before the move, so the update that reaches duration puts the piece on the
        // target (Lerp clamps t to 1); with duration 0.5 it is halfway at time 0.25.
        time += Time.deltaTime;
        animator.gameObject.transform.position = Vector2.Lerp(startPosition, positionToMoveTo, time/duration);
        if(time >= duration){
            animator.SetTrigger("Reached");
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerScript.wait();
        animator.SetBool("active", false);
        GameObject bc = GameObject.Find("Battle Controller");
        bc.GetComponent<BattleController>().turnOver(animator.gameObject, true);
    }
}
}
