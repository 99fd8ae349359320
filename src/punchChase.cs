/*
 * Chase state for the punching enemy. Each update steers the body toward the target and, while
 * attacking is allowed, triggers the first attack in range. It gives up the target once it is
 * beyond searchRadius and ticks down the cooldown of whichever attack was active on entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class punchChase : StateMachineBehaviour
{
    Rigidbody2D body;
    GameObject target;
    GameObject enemy;
    EnemyController enemyController;
    Dictionary<string, attacks> attackDict;
    float speed;

    float cooldownTimer;

    attacks activeAttack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemy = animator.gameObject;
        enemyController = enemy.GetComponent<EnemyController>();
        target = enemyController.target;
        speed = enemyController.speed;
        body = enemy.GetComponent<Rigidbody2D>();
        cooldownTimer = 0;
        attackDict = enemyController.attack;
        // The attack still marked active is the one just finished, so its cooldown becomes this
        // chase's wait.
        foreach (attacks attack in attackDict.Values)
        {

            if (attack.active)
            {
                cooldownTimer = attack.cooldown; 
                activeAttack = attack;
                break;
            }

            
        }

    }

    // Update is called once per frame
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector3 targetVector = target.transform.position - enemy.transform.position;
        float targetDistance = targetVector.magnitude;
        if (enemyController.canAttack)
        {
            foreach (attacks attack in attackDict.Values)
            {
                // Uses the distance before normalizing; for Punch Man, a target within 1.35 sets
                // the Punch trigger.
                if (targetVector.magnitude <= attack.range)
                {
                  
                    animator.SetTrigger(attack.name);
                    break;
                }
            }
        }
        targetVector.Normalize();
        // Losing the target also restores canAttack, so the next chase can attack at once.
        if (targetDistance > enemyController.searchRadius)
        {
            animator.SetBool("found", false);
            enemyController.target = null;
            enemyController.canAttack = true;
        }
        animator.SetFloat("Look X", targetVector.x);
        animator.SetFloat("Look Y", targetVector.y);
        body.AddForce(targetVector * speed);
        universalChecks();
    }

    void universalChecks()
    {
        // Example: a punch cooldown of 0.5 means about half a second of updates with canAttack
        // false before attacking is re-enabled and the punch's active flag is cleared.
        if (!enemyController.canAttack)
        {
            cooldownTimer -= Time.deltaTime;

            if (cooldownTimer <= 0)
            {
                enemyController.canAttack = true;
                activeAttack.active = false;
            }
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
