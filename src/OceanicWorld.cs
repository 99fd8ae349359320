/*
 * Holds the world's wind as a static vector that the ship, sail, flag and air scripts read
 * directly, and counts spawned air bubbles. Awake picks the wind once per scene load, with each
 * component between -500 and 500, and resets airCount. Each physics step airBubbleCreation spawns
 * bubbles upwind of the player until airBubbleAmount are alive. Each bubble decrements airCount
 * when it destroys itself.
 */
using UnityEngine;

public class OceanicWorld : MonoBehaviour
{
    [Header("Wind creator")]
    public static Vector2 wind;

    [Header("Following Players")]
    public GameObject player;

    [Header("Air Creator")]
    public int airBubbleAmount;
    public GameObject airBubble;
    public int creationDistance;
    public int variability;
    public static int airCount;

    private void Awake() {
        airCount = 0;
        wind = new Vector2(Random.Range(-500f,500f),Random.Range(-500f,500f));
    }

    // Update is called once per frame
    void Update()
    {   
    }

    private void FixedUpdate() {
        airBubbleCreation();
    }
    private void airBubbleCreation(){ 
        if(airCount < airBubbleAmount){
            GameObject bubble = Instantiate(airBubble, airSpawnLocation(), Quaternion.identity); 
            bubble.GetComponent<air>().create(player.transform, creationDistance);
            airCount ++;
        }
    }
    private Vector2 airSpawnLocation(){
        Vector2 spawnLocation = player.transform.position;
        // Subtracting the normalized wind places the spawn upwind so the wind carries the bubble
        // toward the player; wind (300,0) with distance 20 puts it 20 units to the player's left.
        spawnLocation -= wind.normalized * creationDistance;
        // The int overload of Random.Range excludes its upper bound, so jitter runs from
        // -variability to variability-1.
        spawnLocation.x += Random.Range(-variability, variability);
        spawnLocation.y += Random.Range(-variability, variability);
        return spawnLocation;
    }
}
