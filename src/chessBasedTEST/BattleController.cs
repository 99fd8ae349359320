/*
 * Counts how many allied pieces, the objects tagged Player at Start, still have to move this turn.
 * Each turnOver call subtracts one. When none remain, it re-enables every piece through
 * resetMovement and the active bool, refills the count and advances turnNo.
 */
using UnityEngine;

namespace chessBasedTEST{
public class BattleController : MonoBehaviour
{   
    GameObject[] allies;
    int activeAllies;
    int turnNo;

    // Start is called before the first frame update
    void Start()
    {   
        allies = GameObject.FindGameObjectsWithTag("Player");
        activeAllies = allies.Length;
        turnNo = 1;
        Debug.Log($"Turn: {turnNo}");
    }

    public void turnOver(GameObject character, bool ally)
    {
        activeAllies--;
        if(activeAllies <= 0){
            Debug.Log("Turn over");
            foreach(GameObject ac in allies){
                ac.GetComponent<allyMovementController>().resetMovement();
                ac.GetComponent<Animator>().SetBool("active", true);
            }
            activeAllies = allies.Length;
             turnNo ++;
            Debug.Log($"Turn: {turnNo}");
        }
        
    }
}
}
