/*
 * Animator state behaviour for an enemy slash. On entry it spawns a red slash in front of the
 * enemy and makes its body ten times heavier, so collisions move it less. On exit it restores the
 * mass, starts the active attack's cooldown and destroys the slash, so entry and exit must pair or
 * the mass stays scaled.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class fsmEnemySlash : StateMachineBehaviour
    {
        private enemyController enemy;
        private GameObject slash;
        private BoxCollider2D boxCollider;

        private Rigidbody2D rigidbody2D;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            enemy = animator.gameObject.GetComponent<enemyController>();
            boxCollider = animator.gameObject.GetComponent<BoxCollider2D>();
            rigidbody2D = animator.gameObject.GetComponent<Rigidbody2D>();

            // Clones the scene object named "Slash" as a child of the enemy, placed along lookDir.
            slash = GameObject.Find("Slash").GetComponent<Slash>().createSlash(Color.red, boxCollider, enemy.lookDir, animator.gameObject.transform);

            rigidbody2D.mass *= 10;

        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            rigidbody2D.mass /= 10;
            
            // atkActive was set by the chase state before it triggered this animation.
            enemy.atkActive.setCooldown();
            
            Destroy(slash);
        }
    } 
}
