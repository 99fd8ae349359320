/*
 * Holds the game's pause flag. DialogueManager finds it in the scene and does not move the
 * dialogue on while gameIsPaused is set; CutsceneManager fetches it from its own object.
 */
using UnityEngine;

namespace UI
{
    public class UIManager : MonoBehaviour
    {
        public bool gameIsPaused;
    }
}
