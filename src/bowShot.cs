/*
 * Fire state for the bow enemy. Entering marks the enemy as attacking and the shot attack as
 * active. Exiting spawns the first external prefab as an arrow beside the sprite, launches it
 * along lookDirection, then clears the attack flags and withholds attacking so the chase state's
 * cooldown can run.
 */
using System.Collections.Generic;
using UnityEngine;

public class bowShot : StateMachineBehaviour
{
    public float launchSpeed;
    EnemyController enemyController;

    SpriteRenderer sprite;
    Dictionary<string, attacks> attackDict;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemyController = animator.gameObject.GetComponent<EnemyController>();
        enemyController.atkActive = true;
        attackDict = enemyController.attack;


        attacks currAttack = attackDict["shot"];
        
        currAttack.active = true;
        sprite = animator.gameObject.GetComponent<SpriteRenderer>();
      
    }

    /// <summary>
    /// Picks the sprite edge to spawn from using lookDirection. Exact right, left and down each get
    /// their own edge and rotation; anything else, diagonals included, spawns at the top with no
    /// rotation. Example: a shooter at (0, 0) with sprite width 1, looking (1, 0), gives (0.5, 0)
    /// rotated -90 degrees.
    /// </summary>
    object[] arrowSpawnLocation(GameObject shooter)
    {
        Vector2 location;
        Quaternion rotation;
        if (enemyController.lookDirection.x > 0 && Mathf.Approximately(enemyController.lookDirection.y, 0))
        {

            Debug.Log("RIGHT");
            location = new Vector2(shooter.transform.position.x + sprite.bounds.size.x / 2, shooter.transform.position.y);
            rotation = Quaternion.Euler(0, 0, -90);
           
        }
        else if (enemyController.lookDirection.x < 0 && Mathf.Approximately(enemyController.lookDirection.y, 0))
        {

            Debug.Log("LEFT");
            location = new Vector2(shooter.transform.position.x - sprite.bounds.size.x / 2, shooter.transform.position.y);
            rotation = Quaternion.Euler(0, 0, 90);
           
        }
        else if (enemyController.lookDirection.y < 0 && Mathf.Approximately(enemyController.lookDirection.x, 0))
        {

            Debug.Log("DOWN");
            location = new Vector2(shooter.transform.position.x, shooter.transform.position.y -(sprite.bounds.size.y / 2));
            rotation = Quaternion.Euler(0, 0, 180);
            
        }
        else
        {

            Debug.Log("UP");
            location = new Vector2(shooter.transform.position.x, shooter.transform.position.y +(sprite.bounds.size.y / 2));
            
            rotation = Quaternion.identity;

        }

        


        // The result is an object array, so the caller must cast element 0 to Vector2 and element
        // 1 to Quaternion.
        return new object[] { location, rotation };

    }


    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        object[] location = arrowSpawnLocation(animator.gameObject);
        Debug.Log("LOOK DIR: " + enemyController.lookDirection.ToString() + " Arrow spawn: " + location);
        // The prefab must carry ArrowShot; otherwise GetComponent returns null.
        GameObject obj = GameObject.Instantiate(enemyController.externalGameobjects[0], (Vector2)location[0], (Quaternion)location[1]);
        obj.GetComponent<ArrowShot>().launch(launchSpeed, enemyController.lookDirection, animator.gameObject);

       
        enemyController.atkActive = false;
        enemyController.atk = 0;
        enemyController.canAttack = false;
    }
}
