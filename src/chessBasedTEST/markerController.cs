/*
 * Selectable cell marker for the grid prototype. createMark must be called right after
 * instantiation to supply the offset, the shared sibling list and the owning piece. Clicking the
 * marker hands its offset to that piece and destroys every other marker. A marker that overlaps
 * any collider other than its piece's destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace chessBasedTEST{
public class markerController : MonoBehaviour
{
    public bool chosen;
    
    public int x, y;
    List<GameObject> possiblePaths;
    public bool valid;
    GameObject focus;
    // Start is called before the first frame update
    void Start() 
    { 
        chosen = false;
        valid = true;
    }

    void OnMouseDown(){
        focus.GetComponent<allyMovementController>().setMovement(x, y, gameObject);
        foreach(GameObject possiblePath in possiblePaths){
            if(!possiblePath.Equals(gameObject)){
                Destroy(possiblePath);
            }
        }
    }
    public void createMark(int x, int y, List<GameObject> possiblePaths, GameObject focus){
        this.x = x;
        this.y = y;
        this.possiblePaths = possiblePaths;
        this.focus = focus;
    } 

    void OnTriggerEnter2D(Collider2D col){
       
        if(col.gameObject != focus){
            Destroy(gameObject);
        }
    }
}
}
