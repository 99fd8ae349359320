/*
 * Animator state that blinks the piece's sprite between its colour on entry and transitionColor,
 * switching every transitionTimer seconds, and restores the entry colour on exit.
 */
using UnityEngine;

namespace chessBasedTEST{
public class Idle : StateMachineBehaviour
{
    Color baseColor;
    public Color transitionColor;
    public float transitionTimer;
    SpriteRenderer sprite;
    float timer;
    bool baseColorChosen;
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        baseColor = animator.gameObject.GetComponent<SpriteRenderer>().color;
        sprite = animator.gameObject.GetComponent<SpriteRenderer>();
        timer = 0;
        
        baseColorChosen = false;
    }
   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      
        if(timer <= 0){
            // timer starts at 0, so the first update shows transitionColor at once; with
            // transitionTimer 0.5 the colours then swap about every half second.
            sprite.color = baseColorChosen ? baseColor : transitionColor;
            timer = transitionTimer;
            baseColorChosen = !baseColorChosen;
        }
        timer -= Time.deltaTime;
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        sprite.color = baseColor;
    }
}
}
