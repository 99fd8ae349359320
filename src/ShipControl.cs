/*
 * Moves the wheel-steered ship: while Vertical is positive it thrusts along the ship's down axis
 * when below maxSpeed, and applies torque from turnMagnitude, which ShipWheel writes each frame.
 */
using UnityEngine;

public class ShipControl : MonoBehaviour
{
    public float forwardScaleFactor;
    public float rotationScaleFactor;
    public float turnMagnitude {get;set;}
    Rigidbody2D shipBody;
    public float maxSpeed;
    // Start is called before the first frame update
    void Start()
    {
        shipBody = GetComponent<Rigidbody2D>();
        turnMagnitude = 0f;
    }

    void FixedUpdate()
    {
        if(Input.GetAxis("Vertical") > 0){
            if(shipBody.velocity.magnitude < maxSpeed){shipBody.AddForce( -transform.up * forwardScaleFactor* Time.deltaTime);}
            shipBody.AddTorque(turnMagnitude * rotationScaleFactor * Time.deltaTime);
        } 
        // Replaces the velocity with its projection on the ship's long axis, removing any sideways
        // slide every step.
        shipBody.velocity = (Vector2.Dot(shipBody.velocity, -transform.up) * -transform.up.normalized / transform.up.sqrMagnitude);
    }
}
