using UnityEngine;

public class CannonballBoom : StateMachineBehaviour
{
    GameObject hit;
    Rigidbody2D body;
    AudioSource explodeSFX;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        explodeSFX = animator.gameObject.GetComponent<AudioSource>();
        explodeSFX.Play();
        hit = animator.gameObject.GetComponent<CannonBall>().hit;
        body = animator.gameObject.GetComponent<Rigidbody2D>();
        // Stops the ball where it hit before the blast plays.
        body.velocity = Vector2.zero;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Follows the hit object so the explosion stays on it while it moves; a hit with no body,
        // or one that is gone, leaves the ball where it stopped.
        Rigidbody2D hitBody = hit != null ? hit.GetComponent<Rigidbody2D>() : null;
        if(hitBody != null)
        {
            body.velocity = hitBody.velocity;
            body.angularVelocity = hitBody.angularVelocity;
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The ball is destroyed when the explosion state ends.
        Destroy(animator.gameObject);
    }
}
