/*
 * Animator state that runs the rocket's special move. Entry calls SpecialMoves.SpecialMoveChoose
 * with the rocket's absorbState and false. Each update counts down absorbTimer and specialTimer,
 * keeps enemyGhost on the rocket, drives its moveX and moveY from the rocket's facing and tints
 * enemySprite by the time left on absorbTimer. When either timer runs out, it calls
 * SpecialMoveChoose again with true and fires SpecialOver. Exit zeroes specialTimer and clears
 * specialActive.
 */
using UnityEngine;

namespace Characters
{
    namespace Rocket
    {
        public class FSMSpecialMove : StateMachineBehaviour
        {
            private FSMRocketController rocket;
            private int ghostColorChangeCounter;
            private bool specialOver;

            override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                rocket = animator.gameObject.GetComponent<FSMRocketController>();
                Characters.SpecialMoves.SpecialMoveChoose(rocket.absorbState, animator.gameObject, false);

                Debug.Log("In special move");
            
                ghostColorChangeCounter = 0;
                specialOver = false;
            }

            override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                
                Debug.Log(rocket.absorbTimer.ToString() + " " + rocket.specialTimer.ToString());
                // Both timers count down in seconds from whatever values they held on entry.
                rocket.absorbTimer -= Time.deltaTime;
                rocket.specialTimer -= Time.deltaTime;

                // Keeps enemySprite drawn five sorting orders above the rocket's own sprite, read
                // again each update.
                rocket.enemySprite.sortingOrder = animator.gameObject.GetComponent<SpriteRenderer>().sortingOrder + 5;
                rocket.enemyGhost.transform.position = rocket.transform.position;
                rocket.enemyGhost.GetComponent<Animator>().SetFloat("moveX", rocket.lookDirection.x);
                rocket.enemyGhost.GetComponent<Animator>().SetFloat("moveY", rocket.lookDirection.y);
                // All tints use full opacity.
                float BASETRANS = 1.0f;

                if (rocket.absorbTimer <= 5.0f)         //Flashes yellow and red if ending soon
                {
                    // The counter runs 0 to 39: yellow at 0 and red at 20, so each color holds for
                    // 20 updates.
                    if (ghostColorChangeCounter == 0)
                    {
                        rocket.enemySprite.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, BASETRANS);
                    }
                    else if (ghostColorChangeCounter == 20)
                    {
                        rocket.enemySprite.color = new Color(Color.red.r, Color.red.g, Color.red.b, BASETRANS);
                    }

                    ghostColorChangeCounter++;
                    if (ghostColorChangeCounter >= 40) ghostColorChangeCounter = 0;
                }
                else if (rocket.absorbTimer <= 10.0f)      //Turns yellow if ending but not yet imminent
                {
                    rocket.enemySprite.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, BASETRANS);
                }
                else
                {
                    // With more than 10 seconds left on absorbTimer, the sprite shows untinted
                    // white.
                    rocket.enemySprite.color = new Color(1.0f, 1.0f, 1.0f, BASETRANS);
                }

                // Ends the move once, when either timer is used up, then leaves the state by
                // trigger; the state may still update until the transition is done.
                if(!specialOver && (rocket.specialTimer <= 0f || rocket.absorbTimer <= 0f))
                {
                    specialOver = true;
                    Debug.Log("Special done");
                    Characters.SpecialMoves.SpecialMoveChoose(rocket.absorbState, animator.gameObject, true);
                    animator.SetTrigger("SpecialOver");
                }

            }
            
            override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                // Clearing specialActive lets the idle and move states accept attack keys again.
                rocket.specialTimer = 0;
                rocket.specialActive = false;

            }
        }
    }
}
