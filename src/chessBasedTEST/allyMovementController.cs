/*
 * Grid piece in a turn-based prototype. Clicking it once per turn fires ClickedOn on its Animator
 * and lays out marker copies on every cell within range steps by Manhattan distance. Clicking a
 * marker calls setMovement, which stores the cell offset and fires Point Chosen so the move state
 * can slide the piece. After the move, wait clears the target and the marker. BattleController
 * calls resetMovement at the next turn so the piece can be clicked again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace chessBasedTEST{
public class allyMovementController : MonoBehaviour
{
    Animator animator;
    public GameObject marker;
    public bool pathGenerated {get;set;}
    public int targetx {get;set;}
    public int targety {get;set;}
    GameObject pointChosen;
    public int range;
    public float durationOfMovement;
    
    public bool active{get;set;}
    void Start()
    {
        active = true;
        pathGenerated = false;
        animator = GetComponent<Animator>();
    }
    public void wait(){
        active = false;
        Destroy(pointChosen);
        pointChosen = null;
        targetx = 0;
        targety = 0;
    }
    public void resetMovement(){
        active = true;
        pathGenerated = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void setMovement(int x, int y, GameObject pointChosen){
        targetx = x;
        targety = y;
        this.pointChosen = pointChosen;
        animator.SetTrigger("Point Chosen");
    }
    bool generatePossiblePaths(){ 
    BoxCollider2D box = marker.GetComponent<BoxCollider2D>();  
    List<GameObject> possiblePaths = new List<GameObject>();
    // Offsets i and k count cells spaced by the marker collider's size; with range 2 the diamond
    // where |i|+|k| is at most 2 yields 13 markers, including the piece's own cell.
    for(int i = -range; i <= range; i++){
        for(int k = -range; k <= range; k++){
            if(Mathf.Abs(i)+Mathf.Abs(k) <= range){ 
                GameObject possiblePath = Instantiate(marker, new Vector2(transform.position.x+box.bounds.size.x*i,transform.position.y+box.bounds.size.y*k), Quaternion.identity);
                possiblePaths.Add(possiblePath);
                markerController script = possiblePath.GetComponent<markerController>();
                // Every marker receives the same shared list so the chosen one can destroy the
                // others.
                script.createMark(i, k, possiblePaths, gameObject);
            }
        }
    }
    return true; 
    }

    
    void OnMouseDown(){
        
        if(!pathGenerated ){
            animator.SetTrigger("ClickedOn");
            // pathGenerated stays true until resetMovement, so further clicks in the same turn do
            // nothing.
            pathGenerated = generatePossiblePaths();
        }
    }
}
}
