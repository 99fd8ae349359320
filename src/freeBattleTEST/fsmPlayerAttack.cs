/*
 * Animator state behaviour for a player attack. On entry it makes the body ten times heavier and
 * spawns a blue slash along lookDir. On exit it destroys the slash, starts the cooldown of the
 * attack that fired, restores the mass and resets activeAtk to the empty "None" attack, which
 * tells the enemy chase state the player has stopped attacking.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class fsmPlayerAttack : StateMachineBehaviour
    {
        private playerController player;
        private GameObject slash;
        private BoxCollider2D boxCollider;
        private Rigidbody2D rigidbody2D;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            rigidbody2D = animator.gameObject.GetComponent<Rigidbody2D>();
            rigidbody2D.mass *= 10;
            
            boxCollider = animator.gameObject.GetComponent<BoxCollider2D>();
            player = animator.gameObject.GetComponent<playerController>();
            slash = GameObject.Find("Slash").GetComponent<Slash>().createSlash(Color.blue, boxCollider, player.lookDir, animator.transform);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Destroy(slash);
            // Must run before activeAtk is replaced below, or the cooldown would not reach the
            // attack that fired.
            player.activeAtk.setCooldown();

            rigidbody2D.mass /= 10;
            player.activeAtk = new PlayerAttack();
        }
    } 
}
