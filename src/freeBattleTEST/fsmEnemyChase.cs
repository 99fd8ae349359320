/*
 * Animator state behaviour that pushes the enemy toward its target and fires the first ready
 * attack whose range covers the target. It reads the target chosen by the wander state, writes
 * atkActive and lookDir on enemyController, and holds still with zero velocity during tactics
 * mode. The triggers it sets are attack names, so the animator's parameters must match those
 * names.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class fsmEnemyChase : StateMachineBehaviour
    {
        private enemyController enemy;
        private GameObject target;

        private Rigidbody2D body;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            enemy = animator.gameObject.GetComponent<enemyController>();
            // Cached on entry, which assumes the wander state has already set the target.
            target = enemy.target;
            body = animator.gameObject.GetComponent<Rigidbody2D>();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (GameObject.Find("Battle Controller").GetComponent<FreeBattleController>().tacticsMode)
            {
                body.velocity = Vector2.zero;
                return;
            }
            
            //Stop chasing if player is attacking
            if (target.GetComponent<playerController>().activeAtk.name != "None")
            {
                // The player's activeAtk is named "None" between attacks, so the enemy waits here
                // for as long as the player is mid-attack.
                return;
            }

            Vector2 direction = target.transform.position - animator.gameObject.transform.position;

            // Because the list is sorted by ascending radius, the first match is the
            // shortest-reach attack that can hit, and break stops a second trigger in the same
            // frame.
            foreach (var attack in enemy.attackList)
            {
                float distanceToTarget = Vector2.Distance(enemy.target.transform.position, animator.gameObject.transform.position);
                float angleToTarget = Vector3.Angle(enemy.lookDir, direction);
                
                //attackList must be sorted from smallest to largest attackRadius for this to work
                if(distanceToTarget <= attack.attackRadius && angleToTarget <= attack.attackAngle && !attack.cooldown.cooldownActive)
                {
                    enemy.atkActive = attack;
                    animator.SetTrigger(attack.name);
                    break;
                }
            }

            // Stops pushing within 0.5 units of the target, after the attack check above has
            // already had its chance to fire.
            if (direction.magnitude <= .5f)
            {
                return;
            }
            
            // Faces along the dominant axis, with ties going to horizontal. For example, a
            // direction of (3, -1) gives a lookDir of (1, 0).
            if (Mathf.Abs(direction.x) >= Mathf.Abs(direction.y))
            {
                enemy.lookDir.Set(direction.x / Mathf.Abs(direction.x), 0);
            }
            else
            {
                enemy.lookDir.Set(0, direction.y / Mathf.Abs(direction.y));
            }
            
            // This is a continuous force, so speed acts as a force and the actual velocity depends
            // on the body's mass and drag.
            body.AddForce(direction.normalized * enemy.speed);

        }
    }
}
