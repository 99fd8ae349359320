/*
 * Chase state for the bow enemy. Each update pushes the enemy toward its target and, when
 * attacking is allowed, fires the trigger of an attack whose range covers the distance. It drops
 * the target beyond searchRadius and counts down the cooldown of the attack that was active on
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class bowChase : StateMachineBehaviour
{
    Dictionary<string, attacks> attackDict;
    Rigidbody2D body;
    GameObject target;
    GameObject enemy;
    EnemyController enemyController;
    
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
        cooldownTimer = 0f;
        attackDict = enemyController.attack;
        // Takes the cooldown of the first attack still marked active, which is the one just used;
        // if none is active, the timer stays at 0.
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
            // Fires at most one trigger per update. At distance 5 only the shot (range 15)
            // qualifies; within 1.35 both qualify, and whichever is enumerated first wins.
            foreach (attacks attack in attackDict.Values)
            {
                if (targetVector.magnitude <= attack.range)
                {
                  
                    animator.SetTrigger(attack.name);
                    break;
                }
            }
        }
        targetVector.Normalize();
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
        // Cooldown only runs while canAttack is false. After the shot (cooldown 1), about one
        // second of updates passes before attacking is re-enabled.
        if (!enemyController.canAttack)
        {
            cooldownTimer -= Time.deltaTime;

            if (cooldownTimer <= 0f)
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
