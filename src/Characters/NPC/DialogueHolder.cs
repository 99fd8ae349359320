/*
 * Lets the player open this character's dialogue by pressing Space while inside its trigger. The
 * trigger enter and exit callbacks keep PlayerNear up to date. Update then passes dialogueLines to
 * the shared DialogueManager and stops any NPCMovement two levels up the hierarchy.
 */
using UnityEngine;
using UI;

namespace Characters.NPC
{
    /// <summary>
    /// Script to hold and show dialogs to the player.
    /// </summary>
    public class DialogueHolder : MonoBehaviour
    {
        // Dialogue manager for dialogues to be shown.
        public DialogueManager dMan;

        // The dialogues for this NPC.
        public string[] dialogueLines;
        

        // Boolean to check if a player is near the NPC or not, to initate dialogue or not.
        public bool PlayerNear;

        // Start is called before the first frame update
        void Start()
        { 
            PlayerNear = false;
        }

        // Update is called once per frame
        void Update()
        {
            // Checks if player has pressed 'Space' to show dialogue.
            if(Input.GetKeyDown(KeyCode.Space) && PlayerNear == true)
            {
                // Checks if a dialogue is already shown to the player or not.
                if(dMan.dialogActive == false)
                {
                    // Grabs dialogues and shows it to the players.
                    dMan.dialogLines = dialogueLines;
                    // The line index is reset to 0 on every new conversation, so each conversation
                    // starts from the first line.
                    dMan.currentLine = 0;
                    
                    // Calls the method to actually show the dialogue.
                    dMan.ShowDialogue();
                }
                // Checks if the GameObject is a hostile NPC or not.
                // If its a hostile NPC, they will stop moving to let the player talk with them peacefully.
                if(this.transform.parent.parent.GetComponent<NPCMovement>() != null)
                {
                    // transform.parent.parent must exist, or this line throws. The NPC is stopped
                    // on every Space press while the player is near, even when a dialogue is
                    // already showing, and nothing here sets canMove back to true.
                    this.transform.parent.parent.GetComponent<NPCMovement>().canMove = false;
                }
            }
        }

        // Method to check if the Player is nearby or not.
        private void OnTriggerEnter2D(Collider2D other)
        {
            // The player is recognised only by these two exact GameObject names, so a renamed
            // rocket never sets PlayerNear.
            if(other.gameObject.name == "Rocket - Pirate" || other.gameObject.name == "Rocket - Real") // Pretty cheap but it works
            {
                PlayerNear = true;
            }
        }

        // Method to check if the Player is not near the NPC. 
        private void OnTriggerExit2D(Collider2D other)
        {
            if(other.gameObject.name == "Rocket - Pirate" || other.gameObject.name == "Rocket - Real")
            {
                PlayerNear = false;
            }
        }
    }
}
