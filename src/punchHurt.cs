/*
 * Hit reaction state. The enemy is invincible while it lasts, is pushed along recoilDirection each
 * update, faces its attacker and blinks between red and its base colour. Exiting restores
 * vulnerability and attacking and sets found.
 */
using UnityEngine;

public class punchHurt : StateMachineBehaviour
{
    EnemyController enemyController;
    Rigidbody2D body;
    float flashRedTimer;
    Color baseColor;

    SpriteRenderer sprite;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemyController = animator.gameObject.GetComponent<EnemyController>();
        enemyController.isInvincible = true;
        body = animator.gameObject.GetComponent<Rigidbody2D>();

        flashRedTimer = .05f;
        baseColor = animator.gameObject.GetComponent<SpriteRenderer>().color;
        sprite = animator.gameObject.GetComponent<SpriteRenderer>();
        
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        body.AddForce(enemyController.recoilDirection * enemyController.recoil);

        // recoilDirection points away from the attacker, so negating it faces the attacker: a
        // recoil of (1, 0) gives Look X -1.
        animator.SetFloat("Look X", -enemyController.recoilDirection.x);
        animator.SetFloat("Look Y", -enemyController.recoilDirection.y);

        if (flashRedTimer <= 0)
        {

            // Toggles every 0.05 seconds, with the first toggle coming after 0.05 seconds.
            sprite.color = sprite.color == baseColor ? Color.red : baseColor;
            flashRedTimer = .05f;
        }
        flashRedTimer -= Time.deltaTime;


    }

    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        enemyController.isInvincible = false; 
        // A dead enemy stays red; otherwise the colour cached on entry returns.
        sprite.color = (animator.GetBool("Dead") == true) ? Color.red : baseColor;

       

        animator.SetFloat("Look X", -enemyController.recoilDirection.x);
        animator.SetFloat("Look Y", -enemyController.recoilDirection.y);


        enemyController.canAttack = true;
        animator.SetBool("found", true);
        
    }
}
