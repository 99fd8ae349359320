/*
 * Wandering search state for the bow enemy. It drives the body along a random direction that is
 * re-rolled after a randomized time, and it scans the cached players. When a player is within
 * searchRadius and close to the axis the enemy faces, it sets found and makes that player the
 * target.
 */
using UnityEngine;

public class bowSearch : StateMachineBehaviour
{
    float horizontal;
    float vertical;
    float moveTimer;

    EnemyController enemyController;
    GameObject enemy;

    float speed;

    GameObject[] potentialTargets;

    Rigidbody2D body;

    Vector3 oldPos;

    float rememberPosTimer = 0;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        enemy = animator.gameObject;
        enemyController = enemy.GetComponent<EnemyController>();
        speed = enemyController.speed;
        potentialTargets = enemyController.players;
        // Starting below zero forces a new direction on the first update.
        moveTimer = -.1f;
        body = animator.gameObject.GetComponent<Rigidbody2D>();
        oldPos = enemy.transform.position;
        rememberPosTimer = 0;


    }


    // Update is called once per frame
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (moveTimer <= 0)
        {
            // Wander time is uniform within one second of enemyController.moveTimer; for example,
            // 3 gives 2 to 4 seconds.
            moveTimer = Random.Range(enemyController.moveTimer -1, enemyController.moveTimer+1);
            vertical = Random.Range(-1f, 1f);
            horizontal = Random.Range(-1f, 1f);
            // Re-rolls tiny non-zero components below 0.001 in size; an exact 0 is kept.
            while (Mathf.Abs(vertical) > 0f && Mathf.Abs(vertical) < .001f)
            {
                vertical = Random.Range(-1f, 1f);
                
            }

            while (Mathf.Abs(horizontal) > 0f && Mathf.Abs(horizontal) < .001f)
            {
               
                horizontal = Random.Range(-1f, 1f);
            }
            oldPos = enemy.transform.position;
            rememberPosTimer = 0f;
        }


        if (rememberPosTimer >= 3f)
        {
            oldPos = enemy.transform.position;
            rememberPosTimer = 0f;
        }
        moveTimer -= Time.deltaTime;
        rememberPosTimer += Time.deltaTime;
        Vector2 direction = new Vector2(horizontal, vertical).normalized;

        animator.SetFloat("Look X", direction.x);
        animator.SetFloat("Look Y", direction.y);
        body.AddForce(direction* speed);

        foreach (var potentialTarget in potentialTargets)
        {

            Vector2 targetDirection = Vector2.zero;
            
            // Vision is a 10 degree cone on the dominant axis of travel, and ties go to the
            // vertical axis. Example: moving (0.8, 0.6) looks along (1, 0); a player at offset (5,
            // 0.5) is about 5.7 degrees off and 5.02 away, so it is found if searchRadius is at
            // least that.
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
            {
                targetDirection = new Vector2(direction.x, 0);
            }
    
            else
            {
                targetDirection = new Vector2(0, direction.y);
            }
            targetDirection.Normalize();

            float angle = Vector3.Angle(targetDirection, potentialTarget.transform.position - enemy.transform.position);
            if (Vector3.Distance(potentialTarget.transform.position, animator.gameObject.transform.position) <= enemyController.searchRadius && angle <= 10)
            {

                animator.SetBool("found", true);
                enemyController.target = potentialTarget;
                Debug.Log("Found");
                // Stops at the first player that passes, so any remaining players are not checked.
                return;
            }


        }
        return;
    }
}
