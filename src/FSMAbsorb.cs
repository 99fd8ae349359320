/*
 * Animator state that flags the rocket as absorbing while it is active and cycles the rocket's
 * sprite colour, restoring the rocket's base colour on exit.
 */
using UnityEngine;
using Characters.Rocket;
public class FSMAbsorb : StateMachineBehaviour
{
    FSMRocketController rocket;
    SpriteRenderer sprite;
    Color baseColor;

    int spriteChangeCounter;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        sprite = animator.gameObject.GetComponent<SpriteRenderer>();
        rocket = animator.gameObject.GetComponent<FSMRocketController>();
        baseColor = rocket.baseColor;

        spriteChangeCounter = 0;
        rocket.isAbsorbing = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       // The counter advances once per state update, not per second. The sprite shows the base
       // colour at update 0, then red, green and blue at updates 25, 50 and 75, and stays blue
       // after that.
       switch (spriteChangeCounter)
        {
            case 0:
                sprite.color = baseColor;
                break;
            case 25:
                sprite.color = new Color(1,0,0);
                break;
            case 50:
                sprite.color = new Color(0, 1, 0);
                break;
            case 75:
                sprite.color = new Color(0, 0, 1);
                break;

        }
        spriteChangeCounter++;

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        sprite.color = rocket.baseColor;
        rocket.isAbsorbing = false;
    }
}
