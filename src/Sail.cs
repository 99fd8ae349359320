/*
 * Keeps a sail sprite pinned to its spot on the ship while letting it swing under player input.
 * FixedUpdate restores the stored local position and applies torque from the Horizontal axis,
 * scaled by sailScale, which the mouse wheel adjusts. It locks rotation while Space is held and
 * snaps the sail back when it turns past the parent's axis. moveBoat splits the wind into a drag
 * part along the wind and a lift part perpendicular to it, weighted by the sail's angle to the
 * wind, and pushes parentBody with the total projected onto the ship's forward axis.
 */
using UnityEngine;

public class Sail : MonoBehaviour
{
    public float sailScale;
    Rigidbody2D body;
    public Rigidbody2D parentBody;
    Vector2 initialPos;
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        body.centerOfMass = transform.localPosition;
        initialPos = transform.localPosition;
    }

    void FixedUpdate()
    {
        // Each scroll notch changes sailScale by 100 with no bound, so the torque multiplier can
        // reach zero or change sign.
        sailScale += Input.mouseScrollDelta.y * 100;

        // Resetting the local position every step undoes any drift from the sail's own
        // Rigidbody2D, leaving only its rotation free.
        transform.localPosition = initialPos;
        float horizontal = Input.GetAxis("Horizontal");
        float signedAngle = Vector2.SignedAngle(transform.up, transform.parent.up);
        if(Input.GetKey(KeyCode.Space)){
            body.freezeRotation = true;
        } else {
            body.freezeRotation = false;
        }
        body.AddTorque(horizontal * -10f  * Time.deltaTime *sailScale );
        moveBoat();
        // Depending on the quadrant, the sail is rotated so that its right axis (or its left axis
        // in this branch) lines up with the parent's right axis.
        if(signedAngle <= -90 && signedAngle >= -180f){
            transform.Rotate(0, 0, Vector2.SignedAngle(-transform.right, transform.parent.right) );
        } else if( signedAngle <= 0 && signedAngle >= -90) {
            transform.Rotate(0, 0, Vector2.SignedAngle(transform.right, transform.parent.right) );
        }
    }
    void moveBoat(){
        
        // A cross product of magnitude 10 or less means the sail is nearly edge-on or flat to the
        // wind, or the wind is weak, and no force is computed.
        if(Vector3.Cross(transform.right, OceanicWorld.wind).magnitude <= 10){
            return;
        }
        float angle = Vector2.Angle(transform.right, OceanicWorld.wind);
        float signedAngle = Vector2.SignedAngle(transform.right, OceanicWorld.wind);
        
        // Degrees are converted to radians for Mathf.Sin and Mathf.Cos; at 90 degrees Fwind is the
        // full wind and Flift is zero.
        Vector2 Fwind = OceanicWorld.wind * Mathf.Sin((Mathf.PI/180) * angle);
        Vector2 Flift;
        if(signedAngle < 0){
            // Lift is the wind rotated 90 degrees, clockwise when the signed angle is negative and
            // counter-clockwise otherwise.
            Flift = new Vector2(OceanicWorld.wind.y, OceanicWorld.wind.x * -1) * Mathf.Cos((Mathf.PI/180) * angle);
        } else{
            Flift = new Vector2(OceanicWorld.wind.y * -1, OceanicWorld.wind.x) * Mathf.Cos((Mathf.PI/180) * angle);
        }
        Vector2 Ftot = Fwind + Flift;
        Debug.Log($"angle = {angle,4}, signedangle = {signedAngle},Fwind = {OceanicWorld.wind}, Fdrag = {Fwind,5}, Flift = {Flift,5}, Ftot = {Ftot,5}");

        // Vector projection of Ftot onto the ship's up axis: the dot product divided by the
        // squared length, times the axis.
        Vector2 comp =  transform.parent.up *Vector2.Dot(Ftot, transform.parent.up)/ transform.parent.up.sqrMagnitude;
        parentBody.AddForce(comp);
    }

}
