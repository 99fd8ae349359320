/*
 * Lining-up state for the bow enemy. On entry it stores a snapshot of the target's position in the
 * shared memory. Each update then slides the enemy along one axis until it is level with that
 * snapshot or three seconds pass, and finally the enemy faces straight at it and sets Fire.
 */
using System.Collections.Generic;
using UnityEngine;

public class bowShotPosition : StateMachineBehaviour
{
    Dictionary<string, object> memory;
    EnemyController enemy;

    float timer;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        timer = 3f;
        enemy = animator.GetComponent<EnemyController>();
        memory = enemy.memory;
        enemy.atkActive = false;
        // Dictionary.Add requires the key to be absent; OnStateExit removes it so the next entry
        // can add it again.
        memory.Add("Rocket Pos", enemy.target.transform.position);
    }

    // Update is called once per frame
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        Vector2 direction = (Vector3)memory["Rocket Pos"] - animator.gameObject.transform.position;
        Rigidbody2D rb = animator.GetComponent<Rigidbody2D>();


        // Example: a target offset of (2, 5) is mostly vertical, so the enemy slides along x
        // (direction (1, 0)) until x is within 0.1, then faces (0, 1) to fire.
        bool isVert = Mathf.Abs(direction.x) < Mathf.Abs(direction.y);
        Vector2 enemyDirection;
        if (isVert)
        {
            enemyDirection = (new Vector2(1, 0) * direction.x).normalized;
        }
        else
        {
            enemyDirection = (new Vector2(0, 1) * direction.y).normalized;
        }

        timer -= Time.deltaTime;
        // Keeps moving until the offset on the sliding axis is under 0.1, or the timer runs out.
        if (timer > 0 && (isVert && Mathf.Abs(direction.x) >= .1f || !isVert && Mathf.Abs(direction.y) >= .1f)) {
            rb.AddForce(enemyDirection * enemy.speed * 1.5f);

            animator.SetFloat("Look X", enemyDirection.x);
            animator.SetFloat("Look Y", enemyDirection.y);
            return;
        }

        else if (timer <= 0)
        {
            Vector2 newDirection;
            if (isVert)
            {
                newDirection = (new Vector2(0, 1) * direction.y).normalized;
            }
            else
            {
                newDirection = (new Vector2(1, 0) * direction.x).normalized;
            }


            animator.SetFloat("Look X", newDirection.x);
            animator.SetFloat("Look Y", newDirection.y);
            // An axis-aligned facing such as (0, 1) matches the exact-axis branches that bowShot
            // uses to place the arrow.
            enemy.lookDirection = newDirection;
            animator.SetTrigger("Fire");
            return;
        }


        Vector2 newDirection2;
        if (isVert)
        {
            newDirection2 = (new Vector2(0, 1) * direction.y).normalized;
        }
        else
        {
            newDirection2 = (new Vector2(1, 0) * direction.x).normalized;
        }
        animator.SetFloat("Look X", newDirection2.x);
        animator.SetFloat("Look Y", newDirection2.y);
        enemy.lookDirection = newDirection2;
        animator.SetTrigger("Fire");


    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Copies the animator's final facing back, so later states see the direction used to fire.
        enemy.lookDirection.x = animator.GetFloat("Look X");
        enemy.lookDirection.y = animator.GetFloat("Look Y");
        memory.Remove("Rocket Pos");
    }
}
