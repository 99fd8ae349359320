using UnityEngine;


/// <summary>
/// Death state: faces along the recoil and removes the enemy when the state ends.
/// </summary>
public class punchDead : StateMachineBehaviour
{
    GameObject enemy;

    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnemyController enemyController = animator.GetComponent<EnemyController>();
        animator.SetFloat("Look X", enemyController.recoilDirection.x);
        animator.SetFloat("Look Y", enemyController.recoilDirection.y);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemy = animator.gameObject;
        // Destroying on exit lets the death animation play out first.
        Destroy(enemy);
    }
}
