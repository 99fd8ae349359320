/*
 * Shows a dialog box one line at a time. ShowDialogue opens it and freezes the rocket player's
 * movement, and Space advances currentLine unless the game is paused. After the last line it
 * closes the box, clears the holder's PlayerNear, returns to the first line and lets the player
 * move again. dText is rewritten from dialogLines every frame, even while the box is closed.
 */
using Characters.NPC;
using Characters.Rocket;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class DialogueManager : MonoBehaviour
    {
        public GameObject dBox;
        public Text dText;
        
        private DialogueHolder dHolder;
        private UIManager UIManager;
    
        public bool dialogActive;
    
        public string[] dialogLines;
        public int currentLine;

        private FSMRocketController thePlayer;
        private Animator playerAnimator;
    
        // Start is called before the first frame update
        void Start()
        {
            UIManager = FindObjectOfType<UIManager>();
            thePlayer = FindObjectOfType<FSMRocketController>();
            playerAnimator = thePlayer.GetComponent<Animator>();
            // The holder is found among the parent's children, so the manager and the holder must
            // share a parent.
            dHolder = transform.parent.GetComponentInChildren<DialogueHolder>();
            currentLine = 0;
        }

        // Update is called once per frame
        void Update()
        {
            if (dialogActive && Input.GetKeyDown(KeyCode.Space) && !UIManager.gameIsPaused)
            {
                currentLine++;
            }

            // For example, with 3 lines the third Space press makes currentLine 3, which closes
            // the box and wraps to 0 before the text is set.
            if (currentLine >= dialogLines.Length)
            {
                dBox.SetActive(false);
                dialogActive = false;

                dHolder.PlayerNear = false;
            
                currentLine = 0;
                thePlayer.canMove = true;
            }
        
            dText.text = dialogLines[currentLine];
        }

        public void ShowDialogue()
        {
            dialogActive = true;
            dBox.SetActive(true);
            thePlayer.canMove = false;
        }
    }
}
