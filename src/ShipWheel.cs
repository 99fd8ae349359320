/*
 * On-screen ship wheel that turns with mouse drags or the Horizontal axis and springs back to
 * centre when released. angleRotated tracks how far the wheel has turned. Each frame it is written
 * to ShipControl.turnMagnitude as -angleRotated/maxAngle, so turning to maxAngle gives a magnitude
 * of about -1 or 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ShipWheel : MonoBehaviour
{
    bool hold;
    public float rotateSpeed;
    public float maxAngle;
    public float turnSpeed;
 
    public ShipControl ship;
    float angleRotated;
    bool initialPositive;

    public Transform shipTransform;
    public Camera c;
    // Start is called before the first frame update
    void Start()
    {
       angleRotated = 0;
       hold = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
            // A drag starts only when the click lands on a UI element tracked by the EventSystem.
            if(EventSystem.current.IsPointerOverGameObject()){
                hold = true;
            }
            
        }
        // Once the absolute angleRotated exceeds maxAngle, neither input branch runs and the
        // return branch below brings the wheel back inside the range.
        if(hold && (Mathf.Abs(angleRotated) <= maxAngle) ){
            float sub = Input.GetAxis("Mouse X") * turnSpeed;
            angleRotated += sub;
            transform.Rotate(0, 0, -sub);
            if(!Input.GetMouseButton(0)){
                hold = false;
            }
        } else if (Mathf.Abs(angleRotated) <= maxAngle && Input.GetAxis("Horizontal") != 0 ){
            float sub = Input.GetAxis("Horizontal") * turnSpeed;
            angleRotated += sub;
            transform.Rotate(0, 0, -sub);
        } else {
            initialPositive = angleRotated >= 0;
            // Within 1 degree of centre, angleRotated is zeroed without rotating the transform.
            if(Mathf.Abs(angleRotated) <= 1 ){
                angleRotated = 0;
            } else
            // A step that would pass centre turns the wheel the rest of the way instead.
            if(Mathf.Abs(angleRotated) <= rotateSpeed) { 
                Debug.Log("HIT");
                transform.Rotate(0, 0, angleRotated);
                angleRotated = 0;
            } else if(initialPositive){ 
                // The wheel steps rotateSpeed degrees per frame toward zero; rotateSpeed 5 and
                // angleRotated 11 go to 6, then 1, which the next frame zeroes.
                transform.Rotate(0, 0, rotateSpeed);
                angleRotated -= rotateSpeed;
            } else { 
                transform.Rotate(0, 0, -rotateSpeed);
                angleRotated += rotateSpeed;  
            }  
        }  
        // The sign is negative because the graphic turns by -sub; maxAngle 90 and angleRotated 45
        // give turnMagnitude -0.5.
        ship.turnMagnitude = -angleRotated/maxAngle;
    }
}
