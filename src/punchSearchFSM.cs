/*
 * Wandering search state for the punching enemy. The body is pushed along a random heading that
 * changes after a randomized time. Each cached player is tested for lying within searchRadius and
 * within 10 degrees of the heading's dominant axis, and the first match sets found and becomes the
 * target.
 */
using UnityEngine;

public class punchSearchFSM : StateMachineBehaviour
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
        // A negative start value makes the first update choose a heading at once.
        moveTimer = -.1f;
        body = animator.gameObject.GetComponent<Rigidbody2D>();
        oldPos = enemy.transform.position;
        rememberPosTimer = 0f;


    }


    // Update is called once per frame
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (moveTimer <= 0)
        {
            // The heading lasts a random time within one second of moveTimer; for example, 2 gives
            // between 1 and 3 seconds.
            moveTimer = Random.Range(enemyController.moveTimer -1, enemyController.moveTimer+1);
            vertical = Random.Range(-1f, 1f);
            horizontal = Random.Range(-1f, 1f);
            // Components between 0 and 0.001 in size are drawn again; exactly 0 is accepted.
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
            
            // Equal components count as vertical. Example: heading (-0.6, 0.8) looks along (0, 1);
            // a player at offset (0.3, 4) is about 4.3 degrees off and about 4.01 away, so it is
            // found when searchRadius is at least that.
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
                return;
            }


        }
        return;
    }

}
