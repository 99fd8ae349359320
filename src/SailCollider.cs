/*
 * Trigger on one side of a sail that turns overlapping air bubbles into force on the ship body,
 * counting only objects whose name starts with Air. On entry the ship gets a push from the
 * bubble's velocity, scaled by the sine of its angle to the ship's right axis. While the bubble
 * stays, the ship gets a push perpendicular to the wind, scaled by the cosine of that angle, with
 * its side chosen by right.
 */
using UnityEngine;

public class SailCollider : MonoBehaviour
{
    public bool right;
    BoxCollider2D box;
    public Rigidbody2D shipBody;
    public Rigidbody2D sailBody;
    void Start()
    {
        box = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        // The name prefix is the only filter; anything passing it is expected to carry a
        // Rigidbody2D.
        if(!collision.gameObject.name.StartsWith("Air")) {
            return; 
        }
        Rigidbody2D airBody = collision.gameObject.GetComponent<Rigidbody2D>();
        float angle = Vector2.Angle(airBody.velocity, transform.parent.right);
        Vector2 forceToAdd = airBody.velocity * Mathf.Sin((Mathf.PI/180) * angle);
        
        shipBody.AddForce(forceToAdd);
 
    }
    void OnTriggerStay2D(Collider2D collision){
        if(!collision.gameObject.name.StartsWith("Air")) {
            return; 
        } 
        Rigidbody2D airBody = collision.gameObject.GetComponent<Rigidbody2D>();
        float angle = Vector2.Angle(airBody.velocity, transform.parent.right);

        Vector2 crossAng = new Vector2();
        if(!right){ 
            // The left side rotates the wind 90 degrees counter-clockwise and the right side
            // clockwise; wind (100,0) gives (0,100) here and (0,-100) for right.
            crossAng.Set(-OceanicWorld.wind.y, OceanicWorld.wind.x);
        } else {
            crossAng.Set(OceanicWorld.wind.y, -OceanicWorld.wind.x);
        }
        crossAng = crossAng * Mathf.Cos((Mathf.PI/180) * angle);


        shipBody.AddForce(crossAng);

    }
}
