/*
 * Animator state behaviour for player movement. It reads axis input and turns it into a force,
 * snaps lookDir to one of four directions, and fires the animator trigger of any attack whose key
 * was pressed and is not cooling down, recording that attack as activeAtk. In tactics mode it
 * zeroes velocity and ignores input.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class fsmPlayerMove : StateMachineBehaviour
    {
        private playerController player;
        private float speed;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            player = animator.gameObject.GetComponent<playerController>();
            // Speed is cached on entry, so a change to player.speed takes effect only after the
            // state is entered again.
            speed = player.speed;
        }

        // Update is called once per frame
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Rigidbody2D rigidbody2D = animator.gameObject.GetComponent<Rigidbody2D>();
            
            if (GameObject.Find("Battle Controller").GetComponent<FreeBattleController>().tacticsMode)
            {
                rigidbody2D.velocity = Vector2.zero;
                return;
            }
            
            float y = Input.GetAxis("Vertical");
            float x = Input.GetAxis("Horizontal");
            
            //Set current look direction to up/down/left/right
            if (!Mathf.Approximately(y, 0) || !Mathf.Approximately(x, 0))
            {
                if (Mathf.Abs(y) >= Mathf.Abs(x))
                {
                    player.lookDir.Set(0, y / Mathf.Abs(y));
                }
                else
                {
                    player.lookDir.Set(x / Mathf.Abs(x), 0);
                }
            }

            // If two attack keys go down in the same frame, both triggers fire and the later
            // attack in the list ends up as activeAtk.
            foreach (var attack in player.attackList)
            {
                if (Input.GetKeyDown(attack.triggerKey) && !attack.cooldown.cooldownActive)
                {
                    player.activeAtk = attack;
                    animator.SetTrigger(attack.name);
                }
            } 

            // The force scales with the axis values, which Input.GetAxis smooths over a few
            // frames.
            rigidbody2D.AddForce(new Vector2(x * speed, y * speed));
        }
    } 
}
