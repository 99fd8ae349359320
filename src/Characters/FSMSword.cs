/*
 * Animator state for the rocket's sword attack. While in it, the rocket carries this state's atk
 * with atkActive set. Leaving it clears both and starts the cooldown.
 */
using UnityEngine;

namespace Characters{namespace Rocket{
    public class FSMSword : StateMachineBehaviour
    {
        private FSMRocketController rocket;
        public float atk;
        public float cooldown;
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            rocket = animator.gameObject.GetComponent<FSMRocketController>();
        }

        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Written every update, so atk holds its value for the whole state.
            rocket.atk = atk;
            rocket.atkActive = true;

        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            rocket.atkActive = false;
            rocket.atk = 0;
            // isCooldown blocks the attack checks in the idle and move states.
            rocket.isCooldown = true;
            rocket.cooldownTimer = cooldown;
            // Reduces speed of the FSM Rocket once for the whole cooldown.
            rocket.speed /= rocket.cooldownSpeedDecreaseFactor;
        }
    }
}}
