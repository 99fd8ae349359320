using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Melee attack state: arms contact damage for the duration of the punch.
/// </summary>
public class punchAtk : StateMachineBehaviour
{
    EnemyController enemyController;
    Dictionary<string, attacks> attackDict;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        enemyController = animator.gameObject.GetComponent<EnemyController>();
        enemyController.atkActive = true;
        attackDict = enemyController.attack;
        
       
        // Throws if the enemy's dictionary has no "punch" entry.
        attacks currAttack = attackDict["punch"];
        currAttack.active = true;
        // The damage stored here is what OnCollisionEnter2D deals to the player.
        enemyController.atk = currAttack.atk;
        
    }

    // Update is called once per frame
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemyController.atkActive = false;
        enemyController.atk = 0;
        // Disarms contact damage and starts the chase-state cooldown.
        enemyController.canAttack = false;
    }
}
