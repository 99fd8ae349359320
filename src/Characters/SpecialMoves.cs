/*
 * Static dispatcher for special moves chosen by state number. State 1 toggles the Stone Body move:
 * activating it stops the caller's FSMRocketController from moving, makes it invincible, marks the
 * special as active and sets specialTimer to 10, and removing it reverses all four. Other state
 * values do nothing.
 */
using Characters.Rocket;
using UnityEngine;

namespace Characters
{
    public static class SpecialMoves
    {
        public static void SpecialMoveChoose(int state, GameObject caller, bool specialMoveActive)
        {
            #region Rocket 1: Stone Body

            if (state == 1)
            {
                // The caller's specialMoveActive flag decides which way the toggle goes, so it
                // must pass the move's current state.
                if (specialMoveActive)
                {
                    stoneManRemove(caller);
                }
                else
                {
                    stoneManActivate(caller);
                }
            }

            #endregion
        }

        #region Functions

        private static void stoneManActivate(GameObject caller)
        {
            FSMRocketController playerController = caller.GetComponent<FSMRocketController>();

            // Only callers that have an FSMRocketController are affected.
            if (playerController != null)
            {
                playerController.canMove = false;
                playerController.specialTimer = 10;
                playerController.isInvincible = true;
                playerController.specialActive = true;
            }
        }

        private static void stoneManRemove(GameObject caller)
        {
            FSMRocketController playerController = caller.GetComponent<FSMRocketController>();

            if (playerController != null)
            {
                playerController.canMove = true;
                // The timer is zeroed along with the other three flags.
                playerController.specialTimer = 0;
                playerController.isInvincible = false;
                playerController.specialActive = false;
            }
        }

        #endregion
    }
}
