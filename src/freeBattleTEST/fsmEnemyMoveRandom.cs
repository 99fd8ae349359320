/*
 * Animator state behaviour for an enemy that wanders in random directions and watches for players
 * inside a view cone. Each update it tests every Player-tagged object against searchRadius and
 * against searchAngle measured from the current walk direction. On a hit it stores the target on
 * enemyController and fires "Target Found". Otherwise it keeps a random heading for 2 to 5 seconds
 * before picking another, and it stops in place during tactics mode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace freeBattleTEST
{
    public class fsmEnemyMoveRandom : StateMachineBehaviour
    {
        private enemyController enemy;

        private float walkDuration;
        private Vector2 walkDir;
        
        private Rigidbody2D body;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            enemy = animator.gameObject.GetComponent<enemyController>();
            // Set to zero so the first update picks a fresh heading.
            walkDuration = 0;
            walkDir = Vector2.zero;
            body = animator.gameObject.GetComponent<Rigidbody2D>();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (GameObject.Find("Battle Controller").GetComponent<FreeBattleController>().tacticsMode)
            {
                body.velocity = Vector2.zero;
                return;
            }
            
            GameObject[] allPlayers = GameObject.FindGameObjectsWithTag("Player");
            List<GameObject> detectedPlayers = new List<GameObject>();

            foreach (var player in allPlayers)
            {
                // The cone is measured from walkDir, the movement heading, not from lookDir; before
                // the first heading is picked there is no cone.
                float angle = Vector3.Angle(player.transform.position - animator.gameObject.transform.position, walkDir);
                float distance = Vector2.Distance(animator.gameObject.transform.position, player.transform.position);

                if (walkDir != Vector2.zero && angle <= enemy.searchAngle && distance <= enemy.searchRadius)
                {
                    detectedPlayers.Add(player);
                }
            }

            int i = 0;
            // The first detected object that has a playerController becomes the target. If none
            // has one, the last detected object is used anyway, so any non-empty detection list
            // produces a target.
            foreach (var detectedPly in detectedPlayers)
            {
                if (detectedPly.GetComponent<playerController>() != null)
                {
                    enemy.target = detectedPly;
                    animator.SetTrigger("Target Found");
                    return;
                }
                
                if (i == detectedPlayers.Count - 1)
                {
                    enemy.target = detectedPly;
                    animator.SetTrigger("Target Found");
                    return;
                }

                i++;
            }
            
            

            if (walkDuration <= 0)
            {
                // insideUnitCircle can be shorter than 1, so the push varies with each heading.
                // For example, (0.3, 0.1) pushes at roughly a third of speed.
                walkDir = Random.insideUnitCircle;

                walkDuration = Random.Range(2f, 5f);
                
                // Facing snaps to the dominant axis of the new heading and is only updated when a
                // heading is chosen.
                if (Mathf.Abs(walkDir.x) >= Mathf.Abs(walkDir.y))
                {
                    enemy.lookDir.Set(walkDir.x / Mathf.Abs(walkDir.x), 0);
                }
                else
                {
                    enemy.lookDir.Set(0, walkDir.y / Mathf.Abs(walkDir.y));
                }
            }
            
            body.AddForce(walkDir * enemy.speed);
            
            // The countdown runs after the push, so each heading gets used for its full duration.
            walkDuration -= Time.deltaTime;
        }
    }
}
